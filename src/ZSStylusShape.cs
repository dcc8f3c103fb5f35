/*
 * Marks the object that carries a stylus tool as the stylus's shape; the tools require it.
 */
using UnityEngine;

public class ZSStylusShape : MonoBehaviour
{
}
