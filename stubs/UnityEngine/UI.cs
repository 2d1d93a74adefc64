// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): only the members the
// scripts and the host use; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	public abstract class UnityEventBase {
		protected List<Delegate> calls = new List<Delegate> ();

		public void RemoveAllListeners () {
			calls.Clear ();
		}

		// a copy for a copied prefab: a listener on a part of the prefab calls that part's copy
		internal UnityEventBase Copy (Dictionary<Object, Object> copies) {
			UnityEventBase copy = (UnityEventBase)MemberwiseClone ();
			copy.calls = calls.Select (call => call.Target is Object part && copies.ContainsKey (part) ?
				Delegate.CreateDelegate (call.GetType (), copies [part], call.Method) : call).ToList ();
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase {
		public void AddListener (UnityAction call) {
			calls.Add (call);
		}

		public void Invoke () {
			foreach (UnityAction call in calls.ToList ())
				call ();
		}
	}

	public class UnityEvent<T0> : UnityEventBase {
		public void AddListener (UnityAction<T0> call) {
			calls.Add (call);
		}

		public void Invoke (T0 arg0) {
			foreach (UnityAction<T0> call in calls.ToList ())
				call (arg0);
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public string text;
	}

	public class Button : Behaviour {
		public UnityEvent onClick = new UnityEvent ();
	}

	public class Toggle : Behaviour {
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool> ();
		bool on = true;

		public bool isOn {
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				onValueChanged.Invoke (value);
			}
		}
	}

	public class HorizontalLayoutGroup : Behaviour {
	}

	public class ScrollRect : Behaviour {
	}
}
