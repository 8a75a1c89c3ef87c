/*
 * Moves a point from startPoint to endPoint, shaped by an animation curve. Each getPos call
 * advances time by one frame's deltaTime. A new Enable is ignored until the run ends or Default is
 * called.
 */
using UnityEngine;

namespace Twin {
	[System.Serializable]
	public class TwinObject {
		private bool work;
		private float time;
		private bool local;
		public Vector3 startPoint;
		public Vector3 endPoint;
		public AnimationCurve anim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

		public void Default() {
			work = false;
		}

		public bool active {
			get { return work; }
		}

		public void Enable(Vector3 start, Vector3 end) {
			if (active) return;
			startPoint = start;
			endPoint = end;
			time = 0;
			work = true;
		}

		public Vector3 getPos() {
			if (!active) return Vector3.zero;
			if (time > 1) time = 1;
			var pos = Vector3.Lerp(startPoint, endPoint, anim.Evaluate(time));
			// With the default curve, the last key is at 1. The call in which time reaches 1
			// returns endPoint and ends the run.
			if (time >= anim.keys[anim.length - 1].time) {
				Default();
			}
			time += Time.deltaTime;
			return pos;
		}
	}
}
