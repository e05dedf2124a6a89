/*
 * Spawns a copy of obj every outTime seconds of real time and pushes it with a random force and a
 * fixed spin.
 */
using UnityEngine;

[System.Serializable]
public class objectInstantiate : MonoBehaviour {
    public GameObject obj;
    public float outTime;
    float nextOutTime;
    
    /// <summary>
    /// Unity loads serialized values after the constructor, so a value saved on the component
    /// replaces this 0.5 default.
    /// </summary>
    public objectInstantiate()
    {   
        outTime = 0.5f;
    }
    
    public void Start () {
        // realtimeSinceStartup ignores Time.timeScale, so spawning keeps pace even when game time
        // is slowed.
        nextOutTime = outTime + Time.realtimeSinceStartup;
    }
    
    public void Update () 
    {
        if(Time.realtimeSinceStartup >= nextOutTime)
        {
            // The next deadline counts from now, so a late frame delays later spawns instead of
            // catching up.
            nextOutTime = outTime + Time.realtimeSinceStartup;
            GameObject _obj = Instantiate(obj) as GameObject;
            // obj must carry a Rigidbody, since rig is used without a check.
            Rigidbody rig = _obj.GetComponent(typeof(Rigidbody)) as Rigidbody;
            // Integer Random.Range excludes its maximum, so each component is a whole number from
            // -100 to 99.
            Vector3 power = new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), Random.Range(-100, 100));
            rig.AddRelativeForce(power);
            rig.AddRelativeTorque(0, 100, 0);
        }
    }
}
