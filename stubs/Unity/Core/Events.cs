// Stand-in for Unity's UnityEngine.Events, UnityEngine.EventSystems and UnityEngine.SceneManagement (no Unity engine here):
// events keep runtime listeners; the event system only exists as components; scenes are the ones the host registers with Engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>
        /// Only listeners added at runtime are kept here. There are no persistent,
        /// Inspector-serialized listeners as in Unity, so CloneEvent retargets the runtime
        /// delegates itself.
        /// </summary>
        internal List<Delegate> listeners = new List<Delegate>();
        protected void Add(Delegate d) { if (d != null) listeners.Add(d); }
        // Instantiate's copy: a listener calling a method on a copied object is pointed at the copy (as Inspector wiring is).
        internal UnityEventBase CloneEvent(Dictionary<Object, Object> map)
        {
            var e = (UnityEventBase)MemberwiseClone();
            e.listeners = listeners.Select(d => d.Target is Object o && map != null && map.TryGetValue(o, out Object c)
                ? Delegate.CreateDelegate(d.GetType(), c, d.Method) : d).ToList();
            return e;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToList()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button;
    }

    public class EventSystem : UIBehaviour
    {
        /// <summary>
        /// Each read searches the live objects with FindObjectOfType and cannot be assigned.
        /// Unity's EventSystem.current is a settable static that is updated as event systems are
        /// enabled.
        /// </summary>
        public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }
    }

    public class StandaloneInputModule : UIBehaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int index;
        public string name { get { return index >= 0 && index < Engine.scenes.Count ? Engine.scenes[index].Key : ""; } }
    }


    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { index = Engine.activeScene }; }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Engine.QueueLoad(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.QueueLoad(Index(sceneName)); }
        static int Index(string name)
        {
            return Engine.scenes.FindIndex(s => s.Key == name || s.Key.EndsWith("/" + name));
        }
    }
}
