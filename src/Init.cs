using UnityEngine;

public class Init : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Authentication starts before the logo scene loads.
		SocialPlatformController.Instance.AuthenticateLocalUser(); // Init and Authenticate also with Achievement Level
		Application.LoadLevel("SkunkLogo");
	}
}
