/*
 * Stateless static helpers for the scene hierarchy, rotation, switching or destroying arrays of
 * objects, JSON key checks and angle clamping. Deriving from MonoBehaviour gives DestroyObjects
 * access to Destroy.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;
using SA.Common.Pattern;
using System.Collections.Generic;

public class ClientUtil : MonoBehaviour
{
	// 해당 오브젝트를 다른 오브젝트에 붙이는 함수이다.
	public static void AttachGameObject(Transform attachObjectTrans, Transform parentObjectTrans, bool isResetPosition = true)
	{
		if (parentObjectTrans == null || attachObjectTrans == null)
			return;

		attachObjectTrans.parent = parentObjectTrans;

		if (isResetPosition)
		{
			attachObjectTrans.localRotation = Quaternion.identity;
			attachObjectTrans.localPosition = Vector3.zero;
			attachObjectTrans.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Depth-first search that tests the node itself first, so an object already named objectName
	/// returns itself. It returns null when nothing matches.
	/// </summary>
	public static Transform FindChildByName(string objectName, Transform targetObject)
	{
		if (targetObject.name == objectName)
		{
			return targetObject.transform;
		}

		foreach (Transform child in targetObject)
		{
			Transform res = FindChildByName(objectName, child);
			if (res != null)
			{
				return res;
			}
		}
		return null;
	}

	public static T FindParentsByType<T>(Transform targetObject)
	{
		// GetComponentInParent already searches the object and all its ancestors.
		T typeTemp = targetObject.GetComponentInParent<T>();

		if(typeTemp == null && null != targetObject.parent)
		{
			FindParentsByType<T>(targetObject.parent);
		}
		else
		{
			return typeTemp;
		}
		return typeTemp;
	}

	// Vector 값 2개를 각도 값으로 변환해 주는 함수
	public static Quaternion GetRotFromVectors(Vector3 posStart, Vector3 posEnd)
	{
		// Yaw from the XY direction, Atan2(dx, dy). An end straight above the start gives 0, and
		// an end to the +x side gives -90 degrees about Y.
		return Quaternion.Euler(0, -Mathf.Atan2(posEnd.x - posStart.x, posEnd.y - posStart.y) * Mathf.Rad2Deg, 0);
	}

	// 오브젝트 여러개의 활성화 여부를 조절한다.
	public static void SetActiveObjects(GameObject[] objects, bool isFlag)
	{
		foreach (GameObject obj in objects)
		{
			if (null != obj)
			{
				obj.SetActive(isFlag);
			}
		}
	}

	// 오브젝트 여러개를 제거한다.
	public static void DestroyObjects(GameObject[] objects)
	{
		for (int i = 0; i < objects.Length; ++i)
		{
			if (null != objects[i])
			{
				Destroy(objects[i]);
			}
		}
	}

	// 무작위 키 생성
	public static float GetRandomKey()
	{
		// Random float drawn across the whole float range.
		return UnityEngine.Random.Range(float.MinValue, float.MaxValue);
	}

	// Json 데이터의 Key가 있는지 확인하는 함수
	public static bool JsonDataContainsKey(JsonData data, string key)
	{
		// Returns false for null or non-object JSON. Otherwise it checks the key through the
		// IDictionary view.
		bool result = false;

		if (null == data)
			return result;
		if (false == data.IsObject)
			return result;
		if (null == data)
			return result;
		if (((IDictionary)data).Contains(key))
			result = true;

		return result;
	}

	// 각도 반경 계산
	public static float ClampAngle(float angle, float maxAngle, float minAngle)
	{
		// Only one 360 is added or removed, so -400 becomes -40 before clamping. The maximum comes
		// before the minimum in the arguments.
		if (angle < -360F)
			angle += 360F;

		else if (angle > 360F)
			angle -= 360F;

		return Mathf.Clamp(angle, minAngle, maxAngle);
	}
}
