/*
 * On Awake, publishes the UI font globally, creates its dynamic font from the material and passes
 * the font texture's details to a static Java method through JNI, keeping a global reference to
 * that Java class in GlobalValue.
 */
using UnityEngine;
using PrideLor.Client.Common;
using System;

public class GameStart : MonoBehaviour
{
    [SerializeField]
    private UIFont m_UIFont;
    [SerializeField]
    private Material m_FontMaterial;

    private void Awake()
    {
        GlobalValue.s_UIFont = m_UIFont;

        InitFontData();
    }

    /// <summary>
    /// 初始化字体数据
    /// </summary>
    private void InitFontData()
    {
        GlobalValue.s_UIFont.CreateDynamicFont(m_FontMaterial);

        IntPtr clz = AndroidJNI.FindClass("com/ixlefen/font/IxlefenBitmap");
        // The global reference outlives the local one, which is deleted at once.
        GlobalValue.s_DBitmapClazz = AndroidJNI.NewGlobalRef(clz);
        AndroidJNI.DeleteLocalRef(clz);

        if (GlobalValue.s_DBitmapClazz == System.IntPtr.Zero)
        {
            Debug.LogError("Init font method failed");
        }

        Texture2D tex = (Texture2D)(m_FontMaterial.mainTexture);

        // By JNI signature rules the method is static, returns void and takes a boolean, a String
        // and four ints, matching the jvalue array below in order.
        IntPtr method = AndroidJNI.GetStaticMethodID
        (
            GlobalValue.s_DBitmapClazz,
            "initBitmap",
            "(ZLjava/lang/String;IIII)V"
        );

        jvalue isDynamic = new jvalue();
        isDynamic.z = true;

        jvalue charsetType = new jvalue();
        charsetType.l = AndroidJNI.NewStringUTF(CommonFunc.GetCharsetType());

        jvalue textureID = new jvalue();
        textureID.i = tex.GetNativeTextureID();

        jvalue texWidth = new jvalue();
        texWidth.i = tex.width;

        jvalue texHeight = new jvalue();
        texHeight.i = tex.height;

        jvalue fontSize = new jvalue();
        fontSize.i = GlobalValue.s_UIFont.dynamicFontSize;

        AndroidJNI.CallStaticVoidMethod(GlobalValue.s_DBitmapClazz, method, new jvalue[] { isDynamic, charsetType, textureID, texWidth, texHeight, fontSize });
        // The Java string made here is the only new local reference passed in, so it is deleted
        // after the call.
        AndroidJNI.DeleteLocalRef(charsetType.l);
    }
}
