// Stand-in for the Unity engine, not Unity: UI controls, the event system with selection and
// pointer, UnityEvent, and scene loading from a build list that the host fills.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Font font;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public void Select() => EventSystem.current.Select(gameObject);
    }

    public class Slider : Component
    {
        public float value;
    }

    public class ScrollRect : Component { }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface ISelectHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler { void OnDeselect(BaseEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public class EventSystem : Behaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }
        GameObject _pointed;

        void OnEnable() => current = this;

        internal void Select(GameObject selected)
        {
            GameObject last = currentSelectedGameObject;
            if (ReferenceEquals(last, selected))
                return;
            currentSelectedGameObject = selected;
            if (last)
                foreach (IDeselectHandler h in last.GetComponents<IDeselectHandler>())
                    h.OnDeselect(new BaseEventData(this));
            foreach (ISelectHandler h in selected.GetComponents<ISelectHandler>())
                h.OnSelect(new BaseEventData(this));
        }

        // Host: the pointer moves onto a UI object.
        public void Point(GameObject target)
        {
            if (_pointed)
                foreach (IPointerExitHandler h in _pointed.GetComponents<IPointerExitHandler>())
                    h.OnPointerExit(new PointerEventData(this));
            _pointed = target;
            foreach (IPointerEnterHandler h in target.GetComponents<IPointerEnterHandler>())
                h.OnPointerEnter(new PointerEventData(this));
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action _calls;
        public void AddListener(Action call) => _calls += call;
        public void Invoke() => _calls?.Invoke();
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        readonly int _scene;
        bool _allow = true;
        internal AsyncOperation(int scene) => _scene = scene;
        /// <summary>
        /// This stub always reports 0.9. Unity's progress rises from 0 while the scene loads and
        /// reaches 1 once the operation is done.
        /// </summary>
        public float progress => 0.9f;
        // The scene loads at the next frame once activation is allowed.
        public bool allowSceneActivation
        {
            get => _allow;
            set
            {
                _allow = value;
                if (value)
                    SceneManagement.SceneManager.LoadScene(_scene);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static List<(string name, Action build)> list = new List<(string, Action)>();
        internal static int active;
        internal static int? pending;

        // Host: adds a scene to the build list; its index is its place there.
        public static void AddScene(string name, Action build) => list.Add((name, build));
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static void LoadScene(string sceneName) => pending = list.FindIndex(s => s.name == sceneName);
        /// <summary>
        /// Unity starts loading here and, since allowSceneActivation is true by default, switches
        /// scenes when the load is done. This stub only creates the operation, and nothing is
        /// queued until allowSceneActivation is set to true.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => new AsyncOperation(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => new AsyncOperation(list.FindIndex(s => s.name == sceneName));
        public static Scene GetActiveScene() => new Scene { name = list[active].name, buildIndex = active };
    }
}
