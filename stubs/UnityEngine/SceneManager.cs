// Stand-in for the Unity engine's scene loading, written from the calls in src/: the host
// registers code that builds each scene under its build index.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static int? pending;

        /// <summary>
        /// For the host: the code that builds the scene of this build index.
        /// </summary>
        public static void Register(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        /// <summary>
        /// Loads at the end of the frame; outside a frame, at once.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Trace("load scene " + sceneBuildIndex);
            pending = sceneBuildIndex;
            if (!Engine.stepping)
            {
                LoadPending();
            }
        }

        /// <summary>
        /// Every object that DontDestroyOnLoad did not keep leaves the scene, then the new scene is
        /// built and wakes.
        /// </summary>
        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            Action build = scenes[pending.Value];
            pending = null;
            foreach (GameObject gone in Engine.objects.Where(o => !Kept(o.transform)).ToList())
            {
                Engine.TakeOut(gone);
            }
            build();
            Engine.Wake();
        }

        internal static void Clear()
        {
            scenes.Clear();
            pending = null;
        }

        private static bool Kept(Transform at)
        {
            return at != null && (at.gameObject.kept || Kept(at.parent));
        }
    }
}
