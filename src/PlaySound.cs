using UnityEngine;

//prehrava zvuky - deti objektu gramec su AudioSource-y pomenovane podla zvuku
public class PlaySound : MonoBehaviour
{
	AudioSource zdroj(string meno)
	{
		// Sounds are looked up by child name on every call; a missing child prints a message and
		// returns null, which every caller treats as doing nothing.
		Transform zvuk = transform.Find(meno);
		if (zvuk == null)
		{
			print("PlaySound: chyba zvuk " + meno);
			return null;
		}
		return zvuk.GetComponent<AudioSource>();
	}

	//hraj, ak uz nehra
	public void zahraj(string meno)
	{
		AudioSource z = zdroj(meno);
		if (z != null && !z.isPlaying) z.Play();
	}

	//hraj jeden raz, aj cez seba
	public void zahraj_shot(string meno)
	{
		AudioSource z = zdroj(meno);
		if (z != null) z.PlayOneShot(z.clip);
	}

	//zastav a hraj odznova
	public void zahraj_shot_nanovo(string meno)
	{
		AudioSource z = zdroj(meno);
		if (z == null) return;
		z.Stop();
		z.PlayOneShot(z.clip);
	}

	public void zastav(string meno)
	{
		AudioSource z = zdroj(meno);
		if (z != null) z.Stop();
	}

	public bool is_playing(string meno)
	{
		AudioSource z = zdroj(meno);
		return z != null && z.isPlaying;
	}
}
