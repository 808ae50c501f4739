/*
 * Declares a component whose Start and Update are empty, so it does nothing when attached.
 */
using Facebook.Unity;
using UnityEngine;

public class LoginToFacebookService : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
