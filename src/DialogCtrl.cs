/*
 * Fills an end-of-level dialog from a status map, plays a sound and moves the dialog 20 units
 * along negative local z.
 */
using UnityEngine;
using System.Collections.Generic;
using DORDAVIO.Draw;


public class DialogCtrl : MonoBehaviour 
{
	public void PrepareShow(Dictionary<string,int> pStatus)
	{
		GameObject toggleTitle = null;
		
		// Both keys must be present or the indexer throws; equal values count as solved.
		bool isSolved = (pStatus["LEVEL"] == pStatus["SOLVE"]);

		GameObject.Find("AudioManager").SendMessage("PlaySound", "au_winner", SendMessageOptions.DontRequireReceiver);
		
		foreach (Transform ts in gameObject.GetComponentsInChildren<Transform>())
		{
			if (ts.name == "t_level")
			{
				StringUV su = ts.gameObject.GetComponent<StringUV>();
				
				if (su == null) continue;
				
				// Solved shows the next level, so LEVEL 3 with SOLVE 3 gives "4"; otherwise the
				// current level. Active makes StringUV redraw on its next Update.
				su.Text = isSolved ? ("" + (pStatus["LEVEL"] + 1)) : ("" + pStatus["LEVEL"]);
				su.Active = true;
			}
			
			if (ts.name == "t_title")
			{
				toggleTitle = ts.gameObject;
			}
		}
		
		if (toggleTitle != null)
		{
			ToggleUV tuv = toggleTitle.GetComponent<ToggleUV>();
			
			if (tuv != null)
			{
				tuv.Toggle = isSolved;
			}
		}
		
		// Applied on every call, so repeated calls keep moving the dialog.
		transform.localPosition -= new Vector3(0.0f, 0.0f, 20.0f);
	}
}
