/*
 * Defines the byte-sized handbook filter, sort and effect level choices.
 */
namespace PrideLor.Client.Logic.Handbook
{
    public enum HandbookClothTypeFilter : byte
    {
        /// <summary>
        /// Hair is set to 1 and the following members count on, so Tattoo is 10 and All is pinned
        /// at 11, one past it.
        /// </summary>
        Begin = 0,
        Hair = 1,
        Coat,
        Pant,
        Shoes,
        Hand,
        Wing,
        Badge,
        Other,
        WeddingRing,
        Tattoo,

        All  = 11
    }
       
    public enum HandbookSortType : byte
    {
        NewFront,//最新在前
        OldFront,//最旧在前
        Like,//最喜欢
        Dislike,//最讨厌
        Collect//最收藏
    }

    public enum EffectLevel : byte 
    {             
        None = 0,
        Lv1, 
        Lv2, 
        Lv3, 
        Lv4, 
        Lv5, 
        Lv6, 

        /// <summary>
        /// Lv1 to Lv6 run from 1 to 6, so All sits at 7, one past Lv6.
        /// </summary>
        All = 7 
    }
}
