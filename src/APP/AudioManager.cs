/*
 * Plays one clip at a time, loaded from Resources by name, through a single non-looping
 * AudioSource that Awake adds to this GameObject.
 */
using UnityEngine;

namespace APP {
	public class AudioManager : MonoBehaviour {

		private AudioSource _auSource;
		
		void Awake() {
			_auSource = gameObject.AddComponent<AudioSource>(); 
			_auSource.loop = false;
		}

		public void PlaySound(string clipName) {
			_auSource.clip = (AudioClip)Resources.Load (clipName);
			if (_auSource.isPlaying) {
				_auSource.Stop();
			}
			_auSource.Play ();
		}
	}
}
