/*
 * Appends the given string's characters, one at a time, to a local string.
 */
using UnityEngine;

public class AnimatedText : MonoBehaviour {

	public void animateText(string strComplete) 
	{
			int i = 0;
			
			string str = string.Empty;
			while (i < strComplete.Length)
			{
				str += strComplete[i++];
				new WaitForSeconds(.5f);
			} 

  }
}
