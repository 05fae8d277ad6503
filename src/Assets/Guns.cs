/*
 * Holds a soldier kind's price, which MouseCheck reads and charges.
 */
using UnityEngine;

public class Guns : MonoBehaviour
{
    public int Price;
}
