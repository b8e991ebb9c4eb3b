// A stand-in for the Unity engine: transforms and the built-in components that the scripts use. Nothing is drawn.
using System;
using System.Collections.Generic;
using StbImageSharp;

namespace UnityEngine {
	/// Position and rotation, kept relative to the parent; no scale.
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		/// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

		/// Points +z at the position, +y toward worldUp; a position at this one changes nothing.
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			if (worldPosition != position)
				rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}

		/// Turns by angle degrees about an axis given in local space.
		public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

		public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		/// The first enabled camera on an active object.
		public static Camera main {
			get {
				foreach (Component c in PlayerLoop.components)
					if (c is Camera camera && camera.enabled && c.gameObject.activeInHierarchy)
						return camera;
				return null;
			}
		}

		/// A ray through a screen point in pixels, from the vertical field of view and the screen's aspect, or straight ahead
		/// from the orthographic view's point.
		public Ray ScreenPointToRay(Vector3 pos) {
			float aspect = (float)Screen.width / Screen.height;
			float x = pos.x / Screen.width * 2 - 1, y = pos.y / Screen.height * 2 - 1;
			Quaternion r = transform.rotation;
			if (orthographic)
				return new Ray(transform.position + r * new Vector3(x * orthographicSize * aspect, y * orthographicSize, 0), r * Vector3.forward);
			float tan = MathF.Tan(fieldOfView * MathF.PI / 360);
			return new Ray(transform.position, r * new Vector3(x * tan * aspect, y * tan, 1));
		}
	}

	public class Animator : Behaviour {
		public float speed = 1;
	}

	public class Sprite : Object { }

	public class Texture2D : Object {
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		/// Decodes PNG or JPEG bytes and takes the image's size; on bytes that are no image it answers false.
		public bool LoadImage(byte[] data) {
			ImageResult image;
			try {
				image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
			} catch (Exception) {
				return false;
			}
			width = image.Width;
			height = image.Height;
			return true;
		}
	}
}
