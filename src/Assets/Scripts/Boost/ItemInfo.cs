/*
 * Holds one store item's id, owned quantity and its text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemInfo : MonoBehaviour
{
		public StoreBoost boostStore;
		public Text txtCantidad;
		public int cantidad;
		public int id;
}
