// Stand-in for the Anima2D asset (skinned sprite meshes and IK): the components keep their settings;
// there is no mesh skinning or IK solving.
using UnityEngine;

namespace Anima2D
{
	public class SpriteMeshInstance : Behaviour
	{
		public Color color = Color.white;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}
	public class IkCCD2D : Behaviour
	{
		public float weight = 1f, damping = 0.8f;
		public Transform target;
	}
	public class IkGroup : Behaviour { }
}
