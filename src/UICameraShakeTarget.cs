/*
 * Empty marker component. UICameraShake shakes only a UI camera that carries one.
 */
using UnityEngine;

public class UICameraShakeTarget : MonoBehaviour
{
}
