/*
 * Component holding a private StoreGUI field and no methods.
 */
using UnityEngine;

public class StoreKitEventListener : MonoBehaviour
{
	private StoreGUI gui;
}
