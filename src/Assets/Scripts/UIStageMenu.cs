/*
 * Declares no members beyond what ObjectBase gives.
 */
using UnityEngine;

public class UIStageMenu : ObjectBase {

}
