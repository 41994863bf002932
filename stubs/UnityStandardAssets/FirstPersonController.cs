// Stand-in for Unity Standard Assets' FirstPersonController and MouseLook: while enabled it walks the
// player by the "Horizontal"/"Vertical" axes and turns it by "Mouse X"/"Mouse Y"; no jumping, no
// gravity, no footstep sounds (soundStep is only kept).
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson {
	public class MouseLook {
		public float XSensitivity = 2f;
		public float YSensitivity = 2f;
		Transform character, camera;

		public void Init(Transform character, Transform camera) {
			this.character = character;
			this.camera = camera;
		}

		// Turns the body by "Mouse X" and the camera by "Mouse Y", from where they look now.
		public void LookRotation() {
			if (character == null) return;
			character.localRotation *= Quaternion.Euler(0, Input.GetAxis("Mouse X") * XSensitivity, 0);
			camera.localRotation *= Quaternion.Euler(-Input.GetAxis("Mouse Y") * YSensitivity, 0, 0);
		}
	}

	public class FirstPersonController : MonoBehaviour {
		public MouseLook m_MouseLook = new MouseLook();
		public float m_WalkSpeed = 5;
		public float m_GravityMultiplier = 2;
		public float m_StickToGroundForce = 10;
		public bool noRotateView;
		public int soundStep;

		public Vector3 velocity { get { var cc = GetComponent<CharacterController>(); return cc == null ? Vector3.zero : cc.velocity; } }

		void Start() { m_MouseLook.Init(transform, transform.childCount > 0 ? transform.GetChild(0) : transform); }

		void Update() {
			if (!noRotateView) m_MouseLook.LookRotation();
			Vector3 move = (transform.forward * Input.GetAxis("Vertical") + transform.right * Input.GetAxis("Horizontal")) * m_WalkSpeed * Time.deltaTime;
			var cc = GetComponent<CharacterController>();
			if (cc != null) cc.Move(move);
			else transform.position += move;
		}
	}
}
