using UnityEngine;

/// <summary>
/// 쓰레기 오브젝트
/// </summary>
public class HurdleObject : ObjectBase 
{

}
