/*
 * An empty behaviour; an object carries it only for its type and enabled flag.
 */
using UnityEngine;

public class sidebar : MonoBehaviour
{
}
