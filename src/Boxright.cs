using UnityEngine;

public class Boxright : MonoBehaviour
{
    public int SceneN;

    // Update is called once per frame
    void Update()
    {
        SceneN = GameObject.Find("boxleft").GetComponent<Boxleft>().SceneName;
    }
}
