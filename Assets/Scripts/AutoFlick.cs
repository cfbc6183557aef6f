/*
 * Declares a plain class whose Start and Update bodies hold no statements.
 */
using UnityEngine;

public class AutoFlick
{
    private void Start()
    {

    }

    private void Update()
    {
    }
}
