/*
 * Caches animation clips by name from Resources and tracks which scene sets have been loaded.
 * GetAnimationClip is the single lookup: it reads the cache and calls Resources.Load only on a
 * miss. Scene loaders are coroutines that fetch one clip per step through LoadSet and mark their
 * set only at the end. The Exist properties read that mark, and the Clear methods remove it
 * without touching the cache. Single clips are reference-counted instead, and the last release
 * drops the clip from the cache.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Animation clips by name, loaded from the assets under Animation/; a missing clip is null.
    /// Each scene's set counts as there once its load has run, until its Clear call.
    /// </summary>
    public class AnimationLoader
    {
        public const string StandWorldBoy = "stand_world_boy";
        public const string StandWorldGirl = "stand_world_girl";
        public const string StandRoomBoy_A = "stand_room_boy_a";
        public const string StandRoomGirl_A = "stand_room_girl_a";
        public const string HelloBoy = "hello_boy";
        public const string HelloGirl = "hello_girl";
        public const string StartDance = "start_dance";
        public const string DressBehind = "dress_behind";
        public const string StudioMultiBoy = "studio_multi_boy_";
        public const string StudioMultiGirl = "studio_multi_girl_";
        public const string StarShow_Male_1 = "starshow_male_1";
        public const string StarShow_Male_2 = "starshow_male_2";
        public const string StarShow_Male_3 = "starshow_male_3";
        public const string StarShow_Female_1 = "starshow_female_1";
        public const string StarShow_Female_2 = "starshow_female_2";
        public const string StarShow_Female_3 = "starshow_female_3";
        public const string BIG_MAMA_NPC_DANCE = "big_mama_npc_dance";

        /// <summary>
        /// Set keys for s_LoadedSets; they are private, so a set can be marked only through LoadSet
        /// and unmarked only through the Clear methods.
        /// </summary>
        private const string Room = "Room", Stage = "Stage", Guide = "Guide", World = "World", WeddingOut = "WeddingOut",
            StudioGroup = "StudioGroup", StudioSingle = "StudioSingle", StarShow = "StarShow", Handbook = "Handbook",
            RoleCreate = "RoleCreate", BigMama = "BigMama", Ceremony = "Ceremony", Child = "Child";

        /// <summary>
        /// The dance's state order; null until a dance is loaded.
        /// </summary>
        public static List<string> DanceAniSequence = null;
        /// <summary>
        /// The instance is never replaced; ClearDanceAnimation empties it in place, so any held
        /// reference sees it empty.
        /// </summary>
        public static Dictionary<string, AniState> s_AniStates = new Dictionary<string, AniState>();

        /// <summary>
        /// Holds only clips that were found; a name whose load returned null is not stored, so it
        /// is retried on every lookup.
        /// </summary>
        private static Dictionary<string, AnimationClip> s_Clips = new Dictionary<string, AnimationClip>();
        /// <summary>
        /// Per clip name, the number of LoadSingleAnimation calls not yet released; clips loaded
        /// through LoadSet have no entry here.
        /// </summary>
        private static Dictionary<string, int> s_SingleRef = new Dictionary<string, int>();
        /// <summary>
        /// A set is added only after its last clip step, so a coroutine stopped midway leaves its
        /// set unmarked.
        /// </summary>
        private static HashSet<string> s_LoadedSets = new HashSet<string>();

        /// <summary>
        /// Each property reads only the set mark, not whether the clips are still cached;
        /// ReleaseAnimation can drop a clip while the mark stays.
        /// </summary>
        public static bool WorldAniExist { get { return s_LoadedSets.Contains(World); } }
        public static bool WeddingAniExist { get { return s_LoadedSets.Contains(WeddingOut); } }
        public static bool StudioAniExist { get { return s_LoadedSets.Contains(StudioGroup); } }
        public static bool StarShowAniExist { get { return s_LoadedSets.Contains(StarShow); } }
        public static bool GuideAniExist { get { return s_LoadedSets.Contains(Guide); } }
        public static bool HandbookAniExist { get { return s_LoadedSets.Contains(Handbook); } }
        public static bool BigMamaAniExist { get { return s_LoadedSets.Contains(BigMama); } }
        public static bool CeremonyAniExist { get { return s_LoadedSets.Contains(Ceremony); } }

        public static AnimationClip GetAnimationClip(string name)
        {
            AnimationClip clip = null;
            // A null or empty name skips both the cache and Resources and returns null; a cache
            // hit fills clip through TryGetValue and skips the load.
            if (!string.IsNullOrEmpty(name) && !s_Clips.TryGetValue(name, out clip))
            {
                // Loads synchronously, e.g. "hello_boy" loads "Animation/hello_boy"; the as cast
                // yields null if the asset is missing or is not a clip.
                clip = Resources.Load("Animation/" + name, typeof(AnimationClip)) as AnimationClip;
                if (clip != null)
                {
                    s_Clips[name] = clip;
                }
            }
            return clip;
        }

        /// <summary>
        /// Each load must be matched by one ReleaseSingleAnimation.
        /// </summary>
        public static IEnumerator LoadSingleAnimation(string name)
        {
            // As an iterator, nothing here runs until the first MoveNext; the count rises and the
            // clip is fetched on that first step.
            int refNum;
            // A missing entry leaves refNum at 0, so the first load stores 1; e.g. two loads and
            // then one release leave 1 and keep the clip.
            s_SingleRef.TryGetValue(name, out refNum);
            s_SingleRef[name] = refNum + 1;
            GetAnimationClip(name);
            yield return null;
        }

        public static void ReleaseSingleAnimation(string name)
        {
            int refNum;
            // Null names, and names never loaded through LoadSingleAnimation, are ignored.
            if (name != null && s_SingleRef.TryGetValue(name, out refNum))
            {
                // E.g. a count of 2 goes to 1 and the clip stays; a count of 1 goes to
                // ReleaseAnimation, which drops both the count and the cached clip.
                if (refNum > 1)
                {
                    s_SingleRef[name] = refNum - 1;
                }
                else
                {
                    ReleaseAnimation(name);
                }
            }
        }

        /// <summary>
        /// Drops the count and the cache entry whatever the count is, which also ends every other
        /// single load of that name. It does not unload the asset, and the next GetAnimationClip
        /// fetches the clip again.
        /// </summary>
        public static void ReleaseAnimation(string name)
        {
            s_SingleRef.Remove(name);
            s_Clips.Remove(name);
        }

        public static IEnumerator LoadChildAnimation(List<string> names)
        {
            foreach (string name in names)
            {
                IEnumerator itor = LoadSingleAnimation(name);
                // Runs each single load to its end, one frame per step; every name adds a
                // reference that needs its own release.
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        public static IEnumerator LoadRoomSceneAnimation()
        {
            return LoadSet(Room, StandRoomBoy_A, StandRoomGirl_A);
        }

        public static IEnumerator LoadStudioSceneAnimation()
        {
            return LoadSet(StudioGroup, HelloBoy, HelloGirl, StandRoomBoy_A, StandRoomGirl_A);
        }

        public static IEnumerator LoadStarShowSceneAnimation(List<string> agentAnis)
        {
            List<string> names = new List<string> { StarShow_Male_1, StarShow_Male_2, StarShow_Male_3, StarShow_Female_1, StarShow_Female_2, StarShow_Female_3 };
            // The six star-show clips always come first; a null agentAnis adds nothing.
            if (agentAnis != null)
            {
                names.AddRange(agentAnis);
            }
            return LoadSet(StarShow, names.ToArray());
        }

        public static IEnumerator LoadHandbookPoseAnimation(bool isBoy)
        {
            // With no names, LoadSet never yields, so the Handbook mark is set on the first
            // MoveNext.
            return LoadSet(Handbook);
        }

        /// <summary>
        /// Fetches one clip per frame step and then marks the set; e.g. five names take five
        /// yields, and the mark is added on the sixth MoveNext. Clips loaded here get no reference
        /// count and stay cached after the set is cleared.
        /// </summary>
        private static IEnumerator LoadSet(string set, params string[] names)
        {
            foreach (string name in names)
            {
                GetAnimationClip(name);
                yield return null;
            }
            // HashSet ignores a repeat, so loading a scene twice leaves one mark, and a single
            // Clear removes it.
            s_LoadedSets.Add(set);
        }

        /// <summary>
        /// Resets only the dance state; cached clips and set marks are untouched.
        /// </summary>
        public static void ClearDanceAnimation()
        {
            DanceAniSequence = null;
            s_AniStates.Clear();
        }

        /// <summary>
        /// Each Clear removes only its own mark; the clips stay in s_Clips.
        /// </summary>
        public static void ClearGuideSceneAnimation() { s_LoadedSets.Remove(Guide); }
        public static void ClearRoomSceneAnimation() { s_LoadedSets.Remove(Room); }
        public static void ClearWeddingOutSceneAnimation() { s_LoadedSets.Remove(WeddingOut); }
        public static void ClearStageSceneAnimation() { s_LoadedSets.Remove(Stage); }
        public static void ClearWorldSceneAnimation() { s_LoadedSets.Remove(World); }
        public static void ClearStudioGroupAnimation() { s_LoadedSets.Remove(StudioGroup); }
        public static void ClearStudioSingleAnimation() { s_LoadedSets.Remove(StudioSingle); }
        public static void ClearRoleCreateAnimation() { s_LoadedSets.Remove(RoleCreate); }
        public static void ClearHandbookPoseAnimation() { s_LoadedSets.Remove(Handbook); }
        public static void ClearBigMamaSceneAnimation() { s_LoadedSets.Remove(BigMama); }
    }
}
