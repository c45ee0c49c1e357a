// Stand-in for the engine's UI components: Text, Image, Button, Toggle. They hold what the
// player would see, and the host prints each change.
using EngineStandIn;

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Graphic {
		string value = "";
		public string text {
			get { return value; }
			set { if (this.value != value) Host.notice(this, "text \"" + value + "\""); this.value = value; }
		}
	}

	public class Image : Graphic {
		Sprite current, over;
		public float fillAmount = 1f;
		public Sprite sprite {
			get { return current; }
			set { if (current != value) Host.notice(this, "image " + (value ? value.name : "none")); current = value; }
		}
		/// <summary>Drawn instead of sprite while set.</summary>
		public Sprite overrideSprite {
			get { return over ?? current; }
			set { if (over != value) Host.notice(this, "image " + (value ? value.name : "none")); over = value; }
		}
	}

	public class Selectable : Behaviour {
		bool canUse = true;
		public bool interactable {
			get { return canUse; }
			set { if (canUse != value) Host.notice(this, value ? "can be pressed" : "greyed out"); canUse = value; }
		}
	}

	public class Button : Selectable { }

	public class Toggle : Selectable {
		bool on;
		public bool isOn {
			get { return on; }
			set { if (on != value) Host.notice(this, value ? "checked" : "unchecked"); on = value; }
		}
	}
}
