/*
 * Keeps a list of stored item ids and shows or hides itself by flipping its CanvasGroup's alpha
 * between 0 and 1; Instance points at it only once its Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class Knapsack : MonoBehaviour
{
    public static Knapsack Instance;
    public List<int> items = new List<int>();

    void Start()
    {
        Instance = this;
    }

    public void StoreItem(int id)
    {
        items.Add(id);
    }

    public void DisplaySwitch()
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        if (group.alpha == 0)
        {
            group.alpha = 1;
        }
        else
        {
            group.alpha = 0;
        }
    }
}
