/*
 * Window component with no behaviour beyond what BaseUI provides.
 */
using UnityEngine;

public class SellWindow : BaseUI
{
    void Start()
    {
    }
    void Update()
    {
    }
}
