/*
 * Counts contacts with objects whose tag appears in tagy and sets dotyk while the count is above
 * zero. When this object's collider is a trigger, only trigger events are counted; otherwise only
 * collision events are counted.
 */
using UnityEngine;

public class dotyk_skript : MonoBehaviour
{

	public int pocet_dotykov;
	public bool dotyk;
	public string[] tagy;
	[Tooltip("plati iba pre triggery")]
	public bool other_moze_byt_trigger = true;

	Rigidbody2D rb;
	Collider2D coll;

	void Start()
	{
		rb = GetComponent<Rigidbody2D> ();
		coll = GetComponent<Collider2D> ();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (coll != null)
		{
			if (coll.isTrigger == false)
			{
				return;
			}
		}

		// Each entry of tagy that equals the other object's tag adds one, so a tag listed twice
		// counts a contact twice; exit subtracts the same way, which keeps enter and exit
		// balanced.
		foreach (string tag in tagy)
		{
			if (other.tag == tag)
			{
				pocet_dotykov++;
				vyhodnot_dotyk();
			}
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (coll != null)
		{
			if (coll.isTrigger == false)
			{
				return;
			}
		}

		foreach (string tag in tagy)
		{
			if (other.tag == tag)
			{
				pocet_dotykov--;
				vyhodnot_dotyk();
			}
		}
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (coll.isTrigger == true)
		{
			return;
		}

		foreach (string tag in tagy)
		{
			if (collision.collider.tag == tag)
			{
				pocet_dotykov++;
				vyhodnot_dotyk();
			}
		}
	}

	void OnCollisionExit2D(Collision2D collision)
	{
		if (coll.isTrigger == true)
		{
			return;
		}

		foreach (string tag in tagy)
		{
			if (collision.collider.tag == tag)
			{
				pocet_dotykov--;
				vyhodnot_dotyk();
			}
		}
	}

	void vyhodnot_dotyk()
	{
		if (pocet_dotykov > 0)
		{
			dotyk = true;
		}
		else
		{
			dotyk = false;
		}
	}
}
