/*
 * A Unity component whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class ScrHealthBar : MonoBehaviour
{
    private void Start()
    {

    }

    private void Update()
    {

    }
}
