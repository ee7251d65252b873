/*
 * Keeps this object on its panko. While the parent's panko_controller has ragdoll2, the object
 * sits 0.25 above that ragdoll's torso_ragdoll; otherwise it sits exactly on target1.
 */
using UnityEngine;

public class flames_skript : MonoBehaviour
{

	public Transform target1;
	Transform target2;
	GameObject ragdoll2;
	panko_controller pc;
	dino_controller dc;
	Vector3 original_position;
	Vector2 offset = new Vector2(0,0.25f);

	void Start()
	{
		pc = transform.parent.GetComponent<panko_controller>();
		original_position = transform.localPosition;

		dc = GameObject.Find("trex").GetComponent<dino_controller>();

	}

	void Update()
	{


		ragdoll2 = pc.ragdoll2;
		
			if (ragdoll2 != null)
			{
				if (target2 == null)
				{
					target2 = ragdoll2.transform.Find ("torso_ragdoll");
				}

				transform.position = (Vector2)target2.position + offset;
			}
			else
			{
				// target2 is cleared so that a later ragdoll2 gets its own torso looked up.
				target2 = null;
				transform.position = (Vector2)target1.position + offset*0;
			}

	}

}
