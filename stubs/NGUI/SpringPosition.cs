// A small working replacement of the NGUI UI library (2.x forms), not NGUI itself: the spring component, which src/ only switches on and off.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
}
