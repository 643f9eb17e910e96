// A stand-in for the Unity engine: the loaded scene, its loading, and the host's frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        private static bool building = true;
        private static int frameCount;

        // Scaled seconds since the program began.
        internal static double time;

        // There are no scene files: this destroys the current scene's objects and names the new
        // one; whoever hosts then builds its objects.
        public static void LoadScene(string sceneName)
        {
            // The old objects are destroyed and loadedLevelName changes at once, unlike Unity,
            // where LoadScene completes in the next frame.
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                go.components.ForEach(component => component.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            overlaps.Clear();
            building = true;
            Application.loadedLevelName = sceneName;
        }

        // The stand-in's own: the host runs one frame of the given length. The behaviours of a
        // scene being built get OnEnable and Start at its first frame.
        public static void RunFrame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            if (building)
            {
                building = false;
                // Awake is never called, unlike Unity, which calls it on each behaviour before
                // OnEnable. OnEnable for a built scene comes here, at its first frame, rather than
                // when the scene loads.
                foreach (MonoBehaviour behaviour in Live())
                {
                    Call(behaviour, "OnEnable");
                }
            }
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Triggers();
            foreach (MonoBehaviour behaviour in Live().Where(b => b.started))
            {
                Call(behaviour, "Update");
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && routine.frame < frameCount && time >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
        }

        internal static IEnumerable<Collider> Colliders()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<Collider>();
        }

        internal static void Added(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            Enabled(behaviour);
        }

        internal static void Enabled(MonoBehaviour behaviour)
        {
            if (!building && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Call(behaviour, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in behaviours.ToArray().Where(b => Under(b.transform, go.transform)))
                {
                    Enabled(behaviour);
                }
            }
            else
            {
                routines.RemoveAll(routine => !routine.owner.gameObject.activeInHierarchy);
            }
        }

        internal static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform)
            {
                Remove(child.gameObject);
            }
            go.transform.parent = null;
            go.destroyed = true;
            go.components.ForEach(component => component.destroyed = true);
            objects.Remove(go);
            behaviours.RemoveAll(behaviour => behaviour.destroyed);
            routines.RemoveAll(routine => routine.owner.destroyed);
        }

        // Runs the coroutine up to its next yield; a WaitForSeconds resumes it in the first frame
        // after that much scaled time, anything else in the next frame.
        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frameCount;
            routine.resumeAt = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0f);
        }

        // A trigger that begins to overlap another collider gets OnTriggerEnter(other).
        private static void Triggers()
        {
            Collider[] colliders = Colliders().ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider other in colliders.Where(c => c.gameObject != trigger.gameObject))
                {
                    // Only the trigger's own behaviours get OnTriggerEnter, with no Rigidbody
                    // needed and no OnTriggerStay or OnTriggerExit, unlike Unity, which sends the
                    // message to both objects.
                    if (Vector3.Distance(trigger.transform.position, other.transform.position) < trigger.radius + other.radius
                        && now.Add((trigger, other)) && !overlaps.Contains((trigger, other)))
                    {
                        foreach (MonoBehaviour behaviour in trigger.gameObject.components.OfType<MonoBehaviour>())
                        {
                            Call(behaviour, "OnTriggerEnter", other);
                        }
                    }
                }
            }
            overlaps = now;
        }

        private static IEnumerable<MonoBehaviour> Live()
        {
            return behaviours.ToArray().Where(b => b && b.enabled && b.gameObject.activeInHierarchy);
        }

        private static bool Under(Transform transform, Transform root)
        {
            for (; transform != null; transform = transform.parent)
            {
                if (transform == root)
                {
                    return true;
                }
            }
            return false;
        }

        // Lifecycle methods are found by name, public or private, as Unity finds them.
        private static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
