namespace PrideLor.Client.Logic.Tips
{
    /// <summary>
    /// Tip回调方法
    /// </summary>
    public delegate void CallBKNoData();


    /// <summary>
    /// Tip回调方法
    /// </summary>
    /// <param name="data"></param>
    public delegate void CallBKWithData(object data);
}
