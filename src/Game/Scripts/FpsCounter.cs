/*
 * Once a second shows a TextMeshPro label with the rate of the latest single frame, cut to a whole
 * number, rather than an average over many frames.
 */
using TMPro;
using UnityEngine;

namespace Game.Scripts
{
	public class FPSCounter : MonoBehaviour
	{
		public float timer;
		public float refresh;
		public float avgFramerate;

		string display;


		[SerializeField] private TextMeshProUGUI m_Text;


		void Start()
		{
			InvokeRepeating(nameof(CalculateFrameRate), 0f, 1f);
		}

		private void CalculateFrameRate()
		{
			display = "";

			timer = Time.unscaledTime;

			// A frame of 0.016 s gives 62.5, which the cast below cuts to 62.
			float lastFramerate = 1 / Time.unscaledDeltaTime;


			avgFramerate = (int)(lastFramerate);
			display = avgFramerate + " FPS";

			m_Text.text = display;
		}
	}
}
