using UnityEngine;
using System.Collections;
/**Script that controls the splash screen scene
*/
public class splashControl : MonoBehaviour {
	public Fader bgFader;
	// Use this for initialization
	private IEnumerator Start () {
		yield return new WaitForSeconds (0.5f);
		yield return StartCoroutine(bgFader.FadeIn(0.5f));
		yield return new WaitForSeconds (2f);
		yield return StartCoroutine(bgFader.FadeOut(0.5f));
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel("mainMenu");
	}
}
