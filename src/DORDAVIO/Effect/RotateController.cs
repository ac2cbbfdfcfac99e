/*
 * Spins the attached transform in a coroutine, either until stopped or until a given total angle
 * has been turned. It follows the same rules as MoveController: GameState.Stop or this instance's
 * Stop ends the spin, and lockBoard sets GameState.Lock and later clears it. Neither rotation
 * checks GameState.Pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DORDAVIO.Utils;

namespace DORDAVIO.Effect {
    public class RotateController: MonoBehaviour {
    	// Use this for initialization
    	void Start () {
    	}
    	
        public bool Stop = false;
        public bool Playing {
            get{return !GameState.Instance.Stop && !Stop;}
        }

        public void Rotate(Vector3 angleSpeed) {
            StartCoroutine(ieRotate(angleSpeed, false));
        }
        public void Rotate(Vector3 angleSpeed, bool lockBoard) {
            StartCoroutine(ieRotate(angleSpeed, lockBoard));
        }
        public void Rotate(Vector3 angleSpeed, float length) {
            StartCoroutine(ieRotate(angleSpeed, length, false));
        }
        public void Rotate(Vector3 angleSpeed, float length, bool lockBoard) {
            StartCoroutine(ieRotate(angleSpeed, length, lockBoard));
        }
        
        IEnumerator ieRotate(Vector3 angleSpeed, bool lockBoard) {
            GameState.Instance.Lock = lockBoard ? true : GameState.Instance.Lock;

            while (Playing) {
                transform.Rotate(angleSpeed * Time.deltaTime);
                yield return null;
            }
            
            GameState.Instance.Lock = lockBoard ? false : GameState.Instance.Lock;
        }
        
        /// <summary>
        /// length is compared against the running sum of angleSpeed.magnitude*deltaTime. With
        /// angleSpeed (0, 90, 0) and length 180, it turns for about two seconds. The last frame's
        /// step is applied before the check, so the total can pass length slightly.
        /// </summary>
        IEnumerator ieRotate(Vector3 angleSpeed, float length, bool lockBoard) {
            GameState.Instance.Lock = lockBoard ? true : GameState.Instance.Lock;

            float rotated = 0;
            while (rotated < length && Playing) {
                transform.Rotate(angleSpeed * Time.deltaTime);
                rotated += angleSpeed.magnitude * Time.deltaTime;
                yield return null;
            }
            
            GameState.Instance.Lock = lockBoard ? false : GameState.Instance.Lock;
        }
    }
}
