/*
 * A subclass of ObjectBase that adds no members; it serves as the main camera's type.
 */
using UnityEngine;

public class CameraObject : ObjectBase {
}
