// Stand-in for Unity's UI (namespace UnityEngine.UI), not Unity itself: Slider, Text and Image with the
// members the game's scripts call.
using System;

namespace UnityEngine.UI {

	public class Slider : Component {
		float mValue;
		public float maxValue = 1;

		// Kept between 0 and maxValue.
		public float value { get { return mValue; } set { mValue = Math.Clamp (value, 0, maxValue); } }
	}

	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Color color = new Color (1, 1, 1, 1);
	}
}
