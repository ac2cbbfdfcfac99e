/*
 * Moves the attached object's transform through coroutines, either sliding at a fixed speed or
 * jumping instantly, once along a path or looping forever. The public Slide and Jump methods only
 * start the matching ie coroutine. Path coroutines reach each point with ieSlideToPoint or by
 * setting the position directly, then wait there in ieCountDown. Each coroutine ends early once
 * Playing turns false, and Playing combines the shared GameState.Stop with this instance's Stop.
 * When lockBoard is true, the outer coroutine sets the shared GameState.Lock at its start and
 * clears it at its end, while nested calls pass false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DORDAVIO.Utils;

namespace DORDAVIO.Effect {
    public class MoveController: MonoBehaviour {
    	// Use this for initialization
    	void Start () {
    	}
    	
        /// <summary>
        /// Per-instance halt: setting it ends this controller's running coroutines at their next
        /// Playing check, without affecting other controllers.
        /// </summary>
        public bool Stop = false;
        public bool Playing {
            get{return !GameState.Instance.Stop && !Stop;}
        }

        public void SlideToPoint(Vector3 nextPos, float speed) {
            StartCoroutine(ieSlideToPoint(nextPos, speed, false));
        }
        public void SlideToPoint(Vector3 nextPos, float speed, bool lockBoard) {
            StartCoroutine(ieSlideToPoint(nextPos, speed, lockBoard));
        }
        public void SlideOnPath(Vector3[] path, float speed) {
            StartCoroutine(ieSlideOnPath(path, speed, false, 0.0f));
        }
        public void SlideOnPath(Vector3[] path, float speed, bool lockBoard) {
            StartCoroutine(ieSlideOnPath(path, speed, lockBoard, 0.0f));
        }
        public void SlideOnPath(Vector3[] path, float speed, bool lockBoard, float arrestTimeAtPoint) {
            StartCoroutine(ieSlideOnPath(path, speed, lockBoard, arrestTimeAtPoint));
        }
        public void SlideLoopOnPath(Vector3[] path, float speed, LoopMode mode) {
            StartCoroutine(ieSlideLoopOnPath(path, speed, mode, false, 0.0f));
        }
        public void SlideLoopOnPath(Vector3[] path, float speed, LoopMode mode, bool lockBoard) {
            StartCoroutine(ieSlideLoopOnPath(path, speed, mode, lockBoard, 0.0f));
        }
        public void SlideLoopOnPath(Vector3[] path, float speed, LoopMode mode, bool lockBoard, float arrestTimeAtPoint) {
            StartCoroutine(ieSlideLoopOnPath(path, speed, mode, lockBoard, arrestTimeAtPoint));
        }
        public void JumpOnPath(Vector3[] path, float arrestTimeAtPoint) {
            StartCoroutine(ieJumpOnPath(path, false, arrestTimeAtPoint));
        }
        public void JumpOnPath(Vector3[] path, bool lockBoard, float arrestTimeAtPoint) {
            StartCoroutine(ieJumpOnPath(path, lockBoard, arrestTimeAtPoint));
        }
        public void JumpLoopOnPath(Vector3[] path, LoopMode mode) {
            StartCoroutine(ieJumpLoopOnPath(path, mode, false, 0.0f));
        }
        public void JumpLoopOnPath(Vector3[] path, LoopMode mode, bool lockBoard) {
            StartCoroutine(ieJumpLoopOnPath(path, mode, lockBoard, 0.0f));
        }
        public void JumpLoopOnPath(Vector3[] path, LoopMode mode, bool lockBoard, float arrestTimeAtPoint) {
            StartCoroutine(ieJumpLoopOnPath(path, mode, lockBoard, arrestTimeAtPoint));
        }
        
        /// <summary>
        /// Repeat runs the path, jumps back to the starting position and runs it again; Swing runs
        /// the path forward, then back in reverse.
        /// </summary>
        public enum LoopMode {
            Repeat, Swing
        };

        /// <summary>
        /// Waits timer seconds frame by frame. A timer of zero or less ends at once. Unlike
        /// sliding, it keeps counting while GameState.Pause is set.
        /// </summary>
        public IEnumerator ieCountDown(float timer) {
            while (timer > 0 && Playing) {
                timer -= Time.deltaTime;
                yield return null;
            }
        }
        /// <summary>
        /// Moves toward target by at most speed*deltaTime per frame, so a step never overshoots and
        /// the loop ends on arrival (Unity's Vector3 != compares approximately). While paused it
        /// keeps yielding without moving.
        /// </summary>
        public IEnumerator ieSlideToPoint(Vector3 target, float speed, bool lockBoard) {
            // Sets Lock only when lockBoard is true and otherwise keeps its current value; the
            // matching line at the end clears it only under the same condition.
            GameState.Instance.Lock = lockBoard ? true : GameState.Instance.Lock;

            while (transform.position != target && Playing) {
                if (!GameState.Instance.Pause)
                    transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
                yield return null;
            }
            
            GameState.Instance.Lock = lockBoard ? false : GameState.Instance.Lock;
        }
        public IEnumerator ieSlideOnPath(Vector3[] path, float speed, bool lockBoard, float arrestTimeAtPoint) {
            if (path.Length < 1) {
                yield return null;
            }

            GameState.Instance.Lock = lockBoard ? true : GameState.Instance.Lock;

            foreach (Vector3 nextPoint in path) {
                // Passes false so the inner slide does not release Lock after the first point;
                // this coroutine holds Lock for the whole path.
                yield return StartCoroutine(ieSlideToPoint(nextPoint, speed, false));
                yield return StartCoroutine(ieCountDown(arrestTimeAtPoint));
            }

            GameState.Instance.Lock = lockBoard ? false : GameState.Instance.Lock;
        }
        public IEnumerator ieSlideLoopOnPath(Vector3[] path, float speed, LoopMode mode, bool lockBoard, float arrestTimeAtPoint) {
            if (path.Length < 1) {
                yield break;
            }

            GameState.Instance.Lock = lockBoard ? true : GameState.Instance.Lock;

            // Both loop modes use a working collection and a swap collection. Each visited point
            // moves into the swap, and when the working one empties, the swap takes its place. A
            // point taken while the swap is empty is placed directly rather than slid, which is
            // how each new round starts.
            if (mode == LoopMode.Repeat) {
                Queue qPath = new Queue();
                // The current position goes first so every round restarts from where the object
                // stood when the loop began.
                qPath.Enqueue(transform.position);
                foreach(Vector3 pos in path){
                    qPath.Enqueue(pos);
                }

                Queue qSwap = new Queue();

                // Runs until Playing is false, so the Lock release after the loop only happens
                // once the loop is stopped.
                while (Playing) {
                    Vector3 nextPos = (Vector3)qPath.Dequeue();
                    if (qSwap.Count == 0) {
                        // With path [A, B] from start S this gives S, A, B, then a jump to S, then
                        // A, B again.
                        transform.position = nextPos;
                        qSwap.Enqueue(nextPos);
                    } else  {
                        yield return StartCoroutine(ieSlideToPoint(nextPos, speed, false));
                        yield return StartCoroutine(ieCountDown(arrestTimeAtPoint));
                        qSwap.Enqueue(nextPos);

                        if (qPath.Count == 0) {
                            qPath = qSwap;
                            qSwap = new Queue();
                        }
                    }
                }
            } else {
                // Pushing the path in reverse and the start last makes pops come out as start
                // first, then the path in order. The swap stack is filled by pushing, so it pops
                // in reverse. With path [A, B] from S the object goes S, A, B, A, S, A, B and so
                // on. The first pop of each round is the point the object already stands on.
                Stack qPath = new Stack();
                for (int i = path.Length; i > 0; --i) {
                    qPath.Push(path[i-1]);
                }
                qPath.Push(transform.position);
                
                Stack qSwap = new Stack();

                while (Playing) {
                    Vector3 nextPos = (Vector3)qPath.Pop();
                    if (qSwap.Count == 0) {
                        transform.position = nextPos;
                        qSwap.Push(nextPos);
                    } else {
                        yield return StartCoroutine(ieSlideToPoint(nextPos, speed, false));
                        yield return StartCoroutine(ieCountDown(arrestTimeAtPoint));
                        qSwap.Push(nextPos);
                        if (qPath.Count == 0) {
                            qPath = qSwap;
                            qSwap = new Stack();
                        }
                    }
                }
            }

            GameState.Instance.Lock = lockBoard ? false : GameState.Instance.Lock;
        }
        public IEnumerator ieJumpOnPath(Vector3[] path, bool lockBoard, float arrestTimeAtPoint) {
            if (path.Length < 1) {
                yield return null;
            }

            GameState.Instance.Lock = lockBoard ? true : GameState.Instance.Lock;

            foreach (Vector3 nextPoint in path) {
                transform.position = nextPoint;
                yield return StartCoroutine(ieCountDown(arrestTimeAtPoint));
            }

            GameState.Instance.Lock = lockBoard ? false : GameState.Instance.Lock;
        }
        /// <summary>
        /// Same round structure as ieSlideLoopOnPath, but each point is set directly, so the only
        /// time spent between points is the arrestTimeAtPoint wait.
        /// </summary>
        public IEnumerator ieJumpLoopOnPath(Vector3[] path, LoopMode mode, bool lockBoard, float arrestTimeAtPoint) {
            if (path.Length < 1) {
                yield break;
            }

            GameState.Instance.Lock = lockBoard ? true : GameState.Instance.Lock;
            if (mode == LoopMode.Repeat) {

                Queue qPath = new Queue();
                qPath.Enqueue(transform.position);
                foreach(Vector3 pos in path){
                    qPath.Enqueue(pos);
                }

                Queue qSwap = new Queue();

                while (Playing) {
                    Vector3 nextPos = (Vector3)qPath.Dequeue();
                    if (qSwap.Count == 0) {
                        transform.position = nextPos;
                        qSwap.Enqueue(nextPos);
                    } else {
                        transform.position = nextPos;

                        yield return StartCoroutine(ieCountDown(arrestTimeAtPoint));
                        qSwap.Enqueue(nextPos);

                        if (qPath.Count == 0) {
                            qPath = qSwap;
                            qSwap = new Queue();
                        }
                    }
                }
            } else {
                Stack qPath = new Stack();
                for (int i = path.Length; i > 0; --i) {
                    qPath.Push(path[i-1]);
                }
                qPath.Push(transform.position);
                
                Stack qSwap = new Stack();

                while (Playing) {
                    Vector3 nextPos = (Vector3)qPath.Pop();
                    if (qSwap.Count == 0) {
                        transform.position = nextPos;
                        qSwap.Push(nextPos);
                    } else {
                        transform.position = nextPos;

                        yield return StartCoroutine(ieCountDown(arrestTimeAtPoint));
                        qSwap.Push(nextPos);

                        if (qPath.Count == 0) {
                            qPath = qSwap;
                            qSwap = new Stack();
                        }
                    }
                }
            }

            GameState.Instance.Lock = lockBoard ? false : GameState.Instance.Lock;
        }
    }
}
