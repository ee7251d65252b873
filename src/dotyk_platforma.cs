/*
 * Counts non-trigger collisions with objects tagged poda that carry an EdgeCollider2D. dotyk is
 * true while the count is above zero, and edge_coll holds the edge of the most recent such
 * contact.
 */
using UnityEngine;

public class dotyk_platforma : MonoBehaviour
{

	public int pocet_dotykov;
	public bool dotyk;
	public EdgeCollider2D edge_coll;
	Rigidbody2D rb;
	Collider2D coll;


	void Start()
	{
		rb = GetComponent<Rigidbody2D>();
		coll = GetComponent<Collider2D>();
	}

	void OnCollisionEnter2D(Collision2D collision)
		{
			if (coll.isTrigger == true)
			{
				return;
			}
			if (collision.collider.tag == "poda" && collision.gameObject.GetComponent<EdgeCollider2D>() != null) {
				edge_coll = collision.gameObject.GetComponent<EdgeCollider2D>();
				pocet_dotykov++;
				vyhodnot_dotyk();
			}
		}

		void OnCollisionExit2D(Collision2D collision)
		{
			if (coll.isTrigger == true)
			{
				return;
			}
			if (collision.collider.tag == "poda" && collision.gameObject.GetComponent<EdgeCollider2D> () != null) {
				pocet_dotykov--;
				vyhodnot_dotyk();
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
			// edge_coll is cleared only when no contact remains, so it can keep the last entered
			// edge after that edge has already left while another is still touching.
			edge_coll = null;
		}
	}
}
