using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AnimatedText : MonoBehaviour {

	/// <summary>
	/// Run via StartCoroutine; an empty string leaves the Text unchanged.
	/// </summary>
	public IEnumerator animateText(string strComplete) 
	{
			int i = 0;
			
			string str = string.Empty;
			while (i < strComplete.Length)
			{
				str += strComplete[i++];
				GetComponent<Text>().text = str;
				// Pauses after every character, so five characters finish after 2.5 seconds.
				yield return new WaitForSeconds(.5f);
			} 

  }
}
