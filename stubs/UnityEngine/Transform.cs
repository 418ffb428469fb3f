// Stand-in for the game engine's transform: a position under an optional parent, and Euler angles.
namespace UnityEngine
{
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		// World position: the parent's position plus the local one.
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Rotate(Vector3 eulers)
		{
			eulerAngles = eulerAngles + eulers;
		}
	}
}
