// Stand-in for the Unity engine (not available here): the world the host runs, with Unity's
// order of messages (Awake, OnEnable, Start, triggers, Update, coroutines, LateUpdate, destroy,
// scene load, OnLevelWasLoaded).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    static class World
    {
        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static Dictionary<string, List<GameObject>> s_Tags = new Dictionary<string, List<GameObject>>();
        internal static List<MonoBehaviour> s_Scripts = new List<MonoBehaviour>();
        internal static List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static List<Object> s_DestroyQueue = new List<Object>();
        internal static List<Collider> s_Colliders = new List<Collider>();
        internal static HashSet<long> s_TouchingPairs = new HashSet<long>();
        internal static List<GameObject> s_Deferred;
        internal static int s_AssetMode;
        internal static int s_FrameCount;
        internal static string s_PendingScene;
        internal static string s_ActiveScene = string.Empty;

        /// <summary>
        /// Unlike a Unity scene unload, which sends OnDisable and OnDestroy, this marks every
        /// object and component destroyed and drops all lists without sending any message.
        /// </summary>
        internal static void Reset()
        {
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects = new List<GameObject>();
            s_Tags = new Dictionary<string, List<GameObject>>();
            s_Scripts = new List<MonoBehaviour>();
            s_PendingStart = new List<MonoBehaviour>();
            s_Coroutines = new List<Coroutine>();
            s_DestroyQueue = new List<Object>();
            s_Colliders = new List<Collider>();
            s_TouchingPairs = new HashSet<long>();
            s_Deferred = null;
            s_AssetMode = 0;
            s_FrameCount = 0;
            s_PendingScene = null;
            s_ActiveScene = string.Empty;
        }

        internal static void Register(GameObject go)
        {
            if (go.m_IsAsset) return;
            s_Objects.Add(go);
            Retag(go, null, go.tag);
            if (s_Deferred != null) s_Deferred.Add(go);
        }

        internal static void Retag(GameObject go, string oldTag, string newTag)
        {
            if (go.m_IsAsset) return;
            List<GameObject> list;
            if (oldTag != null && s_Tags.TryGetValue(oldTag, out list)) list.Remove(go);
            if (!s_Tags.TryGetValue(newTag, out list)) s_Tags[newTag] = list = new List<GameObject>();
            list.Add(go);
        }

        internal static void OnComponentAdded(Component c)
        {
            GameObject go = c.m_GameObject;
            if (go.m_IsAsset) return;
            if (c is Collider) s_Colliders.Add((Collider)c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            s_Scripts.Add(mb);
            if (s_Deferred == null) RefreshComponent(mb);
        }

        /// <summary>Builds objects whose messages wait until all of them exist, as when Unity loads
        /// a scene or instantiates a prefab; then Awake and OnEnable run in creation order.</summary>
        internal static void Deferred(Action build)
        {
            List<GameObject> outer = s_Deferred;
            List<GameObject> created = new List<GameObject>();
            s_Deferred = created;
            try
            {
                build();
            }
            finally
            {
                s_Deferred = outer;
                if (outer != null) outer.AddRange(created);
            }
            if (outer == null)
                foreach (GameObject go in created)
                    if (!go.m_Destroyed) RefreshObject(go);
        }

        internal static void RefreshActivation(GameObject go)
        {
            if (go.m_IsAsset || (s_Deferred != null && s_Deferred.Contains(go))) return;
            bool active = go.activeInHierarchy;
            if (!active) Coroutines.StopAll(go);
            RefreshObject(go);
            foreach (Transform child in go.transform.m_Children.ToArray()) RefreshActivation(child.gameObject);
        }

        static void RefreshObject(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour) RefreshComponent((MonoBehaviour)c);
        }

        /// <summary>Sends Awake, OnEnable or OnDisable as the script's live state now asks.</summary>
        internal static void RefreshComponent(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            GameObject go = b.m_GameObject;
            if (mb == null || go.m_IsAsset || mb.m_Destroyed) return;
            bool active = go.activeInHierarchy;
            if (active && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Send(mb, "Awake");
                if (mb.m_Destroyed || !go.activeInHierarchy) return;
            }
            bool live = active && mb.m_Enabled;
            if (live && !mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = true;
                if (!mb.m_Started && !s_PendingStart.Contains(mb)) s_PendingStart.Add(mb);
                Messages.Send(mb, "OnEnable");
            }
            else if (!live && mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                Messages.Send(mb, "OnDisable");
            }
        }

        /// <summary>
        /// Physics.Simulate runs exactly once per frame whatever deltaTime is, while Unity runs its
        /// fixed physics step zero or more times per frame.
        /// </summary>
        internal static void Frame(float deltaTime)
        {
            s_FrameCount++;
            Time.Advance(deltaTime);
            Input.BeginFrame();

            RunStarts();
            Physics.Simulate();
            foreach (MonoBehaviour mb in s_Scripts.ToArray())
                if (mb.m_Started && !mb.m_Destroyed && mb.m_OnEnableCalled) Messages.Send(mb, "Update");
            Coroutines.Tick();
            foreach (MonoBehaviour mb in s_Scripts.ToArray())
                if (mb.m_Started && !mb.m_Destroyed && mb.m_OnEnableCalled) Messages.Send(mb, "LateUpdate");
            EndOfFrame();
            Input.EndFrame();
        }

        internal static void RunStarts()
        {
            while (true)
            {
                MonoBehaviour next = null;
                foreach (MonoBehaviour mb in s_PendingStart)
                    if (mb.m_Destroyed || mb.isActiveAndEnabled) { next = mb; break; }
                if (next == null) return;
                s_PendingStart.Remove(next);
                if (next.m_Destroyed) continue;
                next.m_Started = true;
                object result = Messages.Send(next, "Start");
                if (result is System.Collections.IEnumerator) next.StartCoroutine((System.Collections.IEnumerator)result);
            }
        }

        internal static void EndOfFrame()
        {
            while (s_DestroyQueue.Count > 0)
            {
                Object[] queue = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object o in queue) DestroyNow(o);
            }
            Compact();
            if (s_PendingScene != null)
            {
                string scene = s_PendingScene;
                s_PendingScene = null;
                SceneManagement.SceneManager.Load(scene);
            }
        }

        internal static void Compact()
        {
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Scripts.RemoveAll(mb => mb.m_Destroyed);
            s_Colliders.RemoveAll(c => c.m_Destroyed);
            s_PendingStart.RemoveAll(mb => mb.m_Destroyed);
            foreach (List<GameObject> list in s_Tags.Values) list.RemoveAll(go => go.m_Destroyed);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.m_Destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
                Coroutines.StopAll(go);
                foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
                go.m_Destroyed = true;
                Transform p = go.transform.m_Parent;
                if (p != null) p.m_Children.Remove(go.transform);
                return;
            }
            Component comp = o as Component;
            if (comp != null)
            {
                if (comp is Transform) { DestroyNow(comp.m_GameObject); return; }
                DestroyComponent(comp);
                comp.m_GameObject.m_Components.Remove(comp);
                return;
            }
            o.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.m_Destroyed)
            {
                if (mb.m_OnEnableCalled)
                {
                    mb.m_OnEnableCalled = false;
                    Messages.Send(mb, "OnDisable");
                }
                foreach (Coroutine co in s_Coroutines)
                    if (co.m_Owner == (object)mb) co.m_Done = true;
                if (mb.m_Awoken) Messages.Send(mb, "OnDestroy");
            }
            c.m_Destroyed = true;
        }

        /// <summary>Sends a message to every live script (OnLevelWasLoaded, OnApplicationPause...).</summary>
        internal static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour mb in s_Scripts.ToArray())
                if (!mb.m_Destroyed && mb.isActiveAndEnabled) Messages.Send(mb, message, arg);
        }
    }
}
