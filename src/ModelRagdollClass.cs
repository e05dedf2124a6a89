/*
 * Serializable containers that let the Inspector hold model transform/object pairs, body, head and
 * equipment material lists, and a hand weapon with one Inspector-hidden object field.
 */
using UnityEngine;

[System.Serializable]
public class MyModel {
	public Transform		dummy;
	public GameObject		go;
}

[System.Serializable]
public class MyModels {
	public MyModel[] 		obj = new MyModel[1];
	public GameObject		bodyRender;
	public Material[]		bodyMaterials = new Material[1];
	public Material[]		headMaterials = new Material[1];
	public Material[]		equipMaterials = new Material[1];
}

[System.Serializable]
public class MyHandWeapon {
	public MyModel			weaponObj = new MyModel();
	[HideInInspector]
	public GameObject		dynamicWeaponObj;
}
