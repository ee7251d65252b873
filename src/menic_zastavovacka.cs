/*
 * Barrier that stays until the level's eat and/or destroy counts are reached. Each time rex bumps
 * it while a checked count falls short, it shows a textbox telling him to go back. A vlastne_
 * value of 0 uses the level totals from _game, and a nonzero value replaces them.
 */
using UnityEngine;

public class menic_zastavovacka : MonoBehaviour {

	public bool cekuj_eaten = true;
	public bool cekuj_destroyed;

	public int vlastne_eaten;
	public int vlastne_destroyed;
	_game _game;

	// Use this for initialization
	void Start () {
		_game = Camera.main.GetComponent<_game> ();
	}

	void OnCollisionEnter2D (Collision2D coll) {
		// A substring check, so any object with "rex" in its name, such as "trex", matches.
		if (coll.gameObject.name.IndexOf("rex") > -1) {
			
			if (cekuj_eaten) {
				if ((vlastne_eaten == 0 && _game.pocet_eaten < _game.to_eat) || (vlastne_eaten != 0 && _game.pocet_eaten < vlastne_eaten)) {
					_game.ukaz_textbox ("go back and eat \nall the people", false, true,string.Empty);
				}
			}

			if (cekuj_destroyed) {
				if ((vlastne_destroyed == 0 && _game.pocet_destroyed < _game.to_destroy) || (vlastne_destroyed != 0 && _game.pocet_destroyed < vlastne_destroyed)) {
					_game.ukaz_textbox ("go back and \ndestroy everything", false, true, string.Empty);
				}
			}
		}
	}

	void FixedUpdate () {

		// With both checks on, an unmet eat count returns early. A met one falls through, so both
		// counts must be met before the object is destroyed. With neither check on, it is never
		// destroyed.
		if (cekuj_eaten) {
			if ((vlastne_eaten == 0 && _game.pocet_eaten >= _game.to_eat) || (vlastne_eaten != 0 && _game.pocet_eaten >= vlastne_eaten)) {
				if (!cekuj_destroyed) Destroy (gameObject);
			} else {
				return;
			}
		}

		if (cekuj_destroyed) {
			if ((vlastne_destroyed == 0 && _game.pocet_destroyed >= _game.to_destroy) || (vlastne_destroyed != 0 && _game.pocet_destroyed >= vlastne_destroyed)) {
				Destroy (gameObject);
			}
		}
	}

}
