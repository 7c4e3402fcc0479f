// Stand-in for the Unity engine, written from the calls in src/: the frame loop, the physics
// messages and the coroutines, stepped by the host. The screen and speakers are a trace on
// standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: one Step is one frame of 0.02 s of real time.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// One routine started by a script, with the time it waits for.
        /// </summary>
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double scaledDue;
            public double realDue;
        }

        private const float FrameSeconds = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        private static Dictionary<(BoxCollider, BoxCollider), bool> contacts = new Dictionary<(BoxCollider, BoxCollider), bool>();
        private static List<Routine> routines = new List<Routine>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        internal static bool stepping;
        private static int frame;
        private static double scaledTime;
        private static double realTime;

        /// <summary>
        /// Empties the scene, the scene list, the input and the clocks, as at the program's start.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            contacts.Clear();
            routines.Clear();
            destroyed.Clear();
            SceneManager.Clear();
            Input.Clear();
            Application.quitRequested = false;
            Time.timeScale = 1;
            frame = 0;
            scaledTime = 0;
            realTime = 0;
        }

        /// <summary>
        /// Takes the object out of the scene, to be kept as a prefab that Instantiate copies.
        /// </summary>
        public static void MakePrefab(GameObject prefab)
        {
            TakeOut(prefab);
        }

        /// <summary>
        /// The object is no longer in the scene: not live, not found, not stepped.
        /// </summary>
        internal static void TakeOut(GameObject gone)
        {
            gone.inScene = false;
            objects.Remove(gone);
        }

        /// <summary>
        /// Awake, Start, then while time runs FixedUpdate and the physics messages once for each
        /// physics step (none in a frame shorter than a step, several in a longer one), then Update,
        /// then the coroutines whose wait is over, then a scene load that was asked for, then the
        /// objects destroyed in the frame leave.
        /// </summary>
        public static void Step(int physicsSteps = 1)
        {
            stepping = true;
            frame++;
            Input.NextFrame();
            Time.deltaTime = FrameSeconds * Time.timeScale;
            scaledTime += Time.deltaTime;
            realTime += FrameSeconds;

            Wake();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awoken && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start", null);
            }
            for (int step = 0; step < physicsSteps && Time.timeScale > 0; step++)
            {
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    Send(behaviour, "FixedUpdate", null);
                }
                Physics();
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                Send(behaviour, "Update", null);
            }
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner.gameObject.live)
                {
                    routines.Remove(routine);
                }
                else if (scaledTime + 1e-6 >= routine.scaledDue && realTime + 1e-6 >= routine.realDue)
                {
                    Advance(routine);
                }
            }
            SceneManager.LoadPending();
            stepping = false;
            foreach (GameObject gone in destroyed.ToList())
            {
                Object.Destroy(gone);
            }
            destroyed.Clear();
        }

        /// <summary>
        /// Calls Awake once on each script of a live object that has not had it.
        /// </summary>
        internal static void Wake()
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake", null);
            }
        }

        /// <summary>
        /// Every script of a live object, taken before any is called; each is checked again just
        /// before its call, since an earlier one may have hidden or destroyed it.
        /// </summary>
        private static List<MonoBehaviour> Behaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().ToList();
        }

        /// <summary>
        /// Calls the message on the script if it has a method of that name and its object is live.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message, object argument)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && behaviour.gameObject.live)
            {
                object[] arguments = method.GetParameters().Length == 0 ? null : new object[] { argument };
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        private static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
            }
            else if (routine.body.Current is WaitForSeconds wait)
            {
                routine.scaledDue = scaledTime + wait.seconds;
            }
            else if (routine.body.Current is WaitForSecondsRealtime realWait)
            {
                routine.realDue = realTime + realWait.seconds;
            }
        }

        /// <summary>
        /// Pairs of enabled box colliders of live objects that overlap. Where either is a trigger they
        /// get OnTriggerEnter, OnTriggerStay at each step and OnTriggerExit; otherwise OnCollisionEnter
        /// and OnCollisionExit.
        /// </summary>
        private static void Physics()
        {
            List<BoxCollider> boxes = Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled).ToList();
            Dictionary<(BoxCollider, BoxCollider), bool> touching = new Dictionary<(BoxCollider, BoxCollider), bool>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (boxes[i].Overlaps(boxes[j]))
                    {
                        touching[(boxes[i], boxes[j])] = boxes[i].isTrigger || boxes[j].isTrigger;
                    }
                }
            }
            foreach (KeyValuePair<(BoxCollider, BoxCollider), bool> pair in touching)
            {
                if (!contacts.ContainsKey(pair.Key))
                {
                    Contact(pair.Key, pair.Value ? "OnTriggerEnter" : "OnCollisionEnter", pair.Value);
                }
                if (pair.Value)
                {
                    Contact(pair.Key, "OnTriggerStay", true);
                }
            }
            foreach (KeyValuePair<(BoxCollider, BoxCollider), bool> pair in contacts.Where(p => !touching.ContainsKey(p.Key)))
            {
                Contact(pair.Key, pair.Value ? "OnTriggerExit" : "OnCollisionExit", pair.Value);
            }
            contacts = touching;
        }

        /// <summary>
        /// Each side gets the other's collider, or a collision that holds it.
        /// </summary>
        private static void Contact((BoxCollider, BoxCollider) pair, string message, bool trigger)
        {
            foreach ((BoxCollider self, BoxCollider other) in new[] { pair, (pair.Item2, pair.Item1) })
            {
                self.gameObject.Message(message, trigger ? other : new Collision { collider = other });
            }
        }

        /// <summary>
        /// One line of the trace that stands for the screen and the speakers.
        /// </summary>
        internal static void Trace(string line)
        {
            Console.WriteLine("[" + frame + "] " + line);
        }
    }
}
