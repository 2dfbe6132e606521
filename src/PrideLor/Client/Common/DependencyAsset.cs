/*
 * Holds one entry of an asset dependency graph as public fields that other code fills in.
 * AssetType starts at AssetBundleType.Max until it is set, and parent names live in a hash set, so
 * adding the same parent twice keeps one entry.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// 资源依赖关系类。
    /// </summary>
    public class DependencyAsset
    {
        public DependencyAsset()
        {

        }

        //依赖的资源的资源名。
        public string AssetName = string.Empty;

        //依赖的资源的资源Path。
        public string AssetPath = string.Empty;

        //依赖资源的资源后缀，主要针对制作成AB的资源。
        public string AssetSuffix = string.Empty;

        //依赖资源的资源类型。
        public AssetBundleType AssetType = AssetBundleType.Max;

        //依赖关系的深度
        public int Depth = 0;

        //依赖的父节点列表。
        public HashSet<string> ParentNodeSet = new HashSet<string>();

        //当前资源是否为叶子节点。
        public bool IsLeaf = false;
    }
}
