using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Holds only the public isB flag; Start and Update are empty.
/// </summary>
public class LeftButton : MonoBehaviour
{
   public  bool isB = false;
  
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
     
    }
}
