/*
 * Publishes the position of the last awakened instance through a static getter, which returns zero
 * if there is none.
 */
using UnityEngine;
//--
public class StorageHouse : MonoBehaviour 
{
			//--
			public static StorageHouse use;
			Transform myTrans;
			public static Vector3 GetPosition {
						get {
									return use ? use.myTrans.position : Vector3.zero;
						}
			}

			void Awake () {
						myTrans = transform;
						use = this;
			}
}
