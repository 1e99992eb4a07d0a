// Stand-in for Unity UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): texts, images,
// buttons, and the persistent calls that a scene's buttons and pointer triggers hold.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events {
    public class UnityEvent {
        List<(Object target, string method, object[] args)> calls = new List<(Object, string, object[])>();

        // A call that the scene holds: the method of that name on the target, with these arguments.
        public void AddListener(Object target, string method, params object[] args) => calls.Add((target, method, args));

        public void Invoke() {
            foreach ((Object target, string method, object[] args) in calls.ToList()) {
                Engine.Call(target, target.GetType().GetMethod(method, args.Select(a => a.GetType()).ToArray()), args);
            }
        }

        internal UnityEvent Copy(Func<object, object> map) =>
            new UnityEvent { calls = calls.Select(c => ((Object)map(c.target), c.method, c.args)).ToList() };
    }
}

namespace UnityEngine.EventSystems {
    public class EventTrigger : Behaviour {
        public UnityEvent pointerDown = new UnityEvent();
        public UnityEvent pointerUp = new UnityEvent();
    }
}
