// Stand-in for Unity's player loop (stand-in only): frames, messages by reflection, Destroy, triggers, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
        internal static int hold;
        internal static int prefabScope;
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        private static float fixedAccumulator;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<Type, int> orders = new Dictionary<Type, int>();

        public static event Action Updated;

        public static T Prefab<T>(Func<T> build) where T : Object
        {
            prefabScope++;
            hold++;
            try
            {
                return build();
            }
            finally
            {
                hold--;
                prefabScope--;
            }
        }

        /// <summary>
        /// Unlike Unity, the frame time is not clamped by a maximum delta time. For example,
        /// Frame(1f) with Time.fixedDeltaTime at 0.02 runs fifty FixedUpdate and trigger passes in
        /// this one frame.
        /// </summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            Time.scaledDelta = deltaTime * Time.timeScale;
            Time.time += Time.scaledDelta;
            SceneManager.ProcessPending();
            foreach (var m in Snapshot())
            {
                if (m.isOn && !m.started && !m.destroyed)
                {
                    m.started = true;
                    if (Call(m, "Start") is IEnumerator routine)
                    {
                        m.StartCoroutine(routine);
                    }
                }
            }
            fixedAccumulator += Time.scaledDelta;
            while (fixedAccumulator + 1e-5f >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    Broadcast("FixedUpdate");
                    TriggerPass();
                }
                finally
                {
                    Time.inFixedStep = false;
                }
            }
            Broadcast("Update");
            foreach (var i in invokes.ToArray())
            {
                if (!i.owner)
                {
                    invokes.Remove(i);
                }
                else if (Time.time + 1e-4f >= i.due && i.owner.gameObject.activeInHierarchy && invokes.Contains(i))
                {
                    if (i.rate > 0f)
                    {
                        i.due += i.rate;
                    }
                    else
                    {
                        invokes.Remove(i);
                    }
                    Call(i.owner, i.method);
                }
            }
            foreach (var co in coroutines.ToArray())
            {
                if (!co.done && !co.endOfFrame && co.Ready)
                {
                    co.Step();
                }
            }
            foreach (var handler in Updated?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    ((Action)handler)();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            Broadcast("LateUpdate");
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.time <= Time.time + 1e-4f)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.target);
                }
            }
            foreach (var co in coroutines.ToArray())
            {
                if (!co.done && co.endOfFrame)
                {
                    co.Step();
                }
            }
        }

        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            contacts.Clear();
            hold = 0;
            prefabScope = 0;
            fixedAccumulator = 0f;
            Updated = null;
            SceneManager.ResetAll();
            PlayerPrefs.ResetAll();
            Time.ResetAll();
            Random.InitState(0);
        }

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed && !g.isAsset && g.scene.isLoaded);

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (var go in LiveObjects().ToList())
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (var c in go.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToList())
                {
                    yield return c;
                }
            }
        }

        internal static SceneData SceneForNewObject() => SceneManager.building ?? SceneManager.ActiveOrImplicit();

        internal static int OrderOf(Type type)
        {
            if (!orders.TryGetValue(type, out var order))
            {
                order = type.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;
                orders[type] = order;
            }
            return order;
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour m)
            {
                var order = OrderOf(m.GetType());
                var index = behaviours.FindLastIndex(b => OrderOf(b.GetType()) <= order);
                behaviours.Insert(index + 1, m);
            }
            else if (c is Collider col)
            {
                colliders.Add(col);
            }
        }

        private static MonoBehaviour[] Snapshot() => behaviours.ToArray();

        private static void Broadcast(string message)
        {
            foreach (var m in Snapshot())
            {
                if (m.isOn && m.started && !m.destroyed)
                {
                    Call(m, message);
                }
            }
        }

        internal static object Call(MonoBehaviour target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var k = target.GetType(); method == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                {
                    method = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == message && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : args.Length == 1 ? args : new object[] { null });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static void Refresh(MonoBehaviour m)
        {
            if (hold > 0 || m.destroyed)
            {
                return;
            }
            var go = m.gameObject;
            if (go.activeInHierarchy && !m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
                if (m.destroyed)
                {
                    return;
                }
            }
            var on = m.enabledField && go.activeInHierarchy;
            if (on && !m.isOn)
            {
                m.isOn = true;
                Call(m, "OnEnable");
            }
            else if (!on && m.isOn)
            {
                m.isOn = false;
                Call(m, "OnDisable");
            }
            if (!go.activeInHierarchy)
            {
                m.StopAllCoroutines();
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (hold > 0)
            {
                return;
            }
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour m)
                {
                    Refresh(m);
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                RefreshTree(child.gameObject);
            }
        }

        /// <summary>
        /// A Transform passed here is left in place with no message, whereas Unity refuses to
        /// destroy a Transform and logs an error.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.parentField?.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.gameObjectField.components.Remove(c);
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (var c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour m)
            {
                if (m.isOn)
                {
                    m.isOn = false;
                    Call(m, "OnDisable");
                }
                m.StopAllCoroutines();
                m.CancelInvoke();
                if (m.awoken)
                {
                    Call(m, "OnDestroy");
                }
                behaviours.Remove(m);
            }
            colliders.Remove(c as Collider);
            c.destroyed = true;
        }

        private static void TriggerPass()
        {
            var live = colliders.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            var bounds = live.Select(c => c.bounds).ToArray();
            for (int i = 0; i < live.Length; i++)
            {
                for (int j = i + 1; j < live.Length; j++)
                {
                    var a = live[i];
                    var b = live[j];
                    // Unity sends trigger messages only when one of the two colliders has a
                    // Rigidbody and their actual shapes touch. Here any pair with a trigger on
                    // separate objects counts, tested only by overlapping bounds boxes.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && bounds[i].Intersects(bounds[j]))
                    {
                        var pair = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                        now.Add(pair);
                        var message = contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                        SendTrigger(pair.Item1, pair.Item2, message);
                        SendTrigger(pair.Item2, pair.Item1, message);
                    }
                }
            }
            // A destroyed collider sends no exit, as in Unity.
            foreach (var pair in contacts.Where(p => !now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed).ToList())
            {
                // Unity sends no exit when a collider is disabled or deactivated. Here a pair that
                // drops out for either reason still gets OnTriggerExit, on each side whose object
                // is still active.
                SendTrigger(pair.Item1, pair.Item2, "OnTriggerExit");
                SendTrigger(pair.Item2, pair.Item1, "OnTriggerExit");
            }
            contacts = now;
        }

        private static void SendTrigger(Collider self, Collider other, string message)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy)
            {
                return;
            }
            var targets = self.gameObject.components.OfType<MonoBehaviour>().ToList();
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
            {
                targets.AddRange(body.gameObject.components.OfType<MonoBehaviour>());
            }
            foreach (var m in targets)
            {
                if (!m.destroyed)
                {
                    Call(m, message, other);
                }
            }
        }
    }
}
