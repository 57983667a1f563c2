using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ColorChangeScript : MonoBehaviour
{
    [SerializeField]
    private float speed = 10f;
    

    /// <summary>
    /// Auto destroy effect after given delay
    /// </summary>
    [SerializeField]
    private float autoDestroyTime = 500f;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(AutoDestroy());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Autodestroy effect after given delay
    /// </summary>
    IEnumerator AutoDestroy()
    {
        // WaitForSeconds uses scaled time, so a time scale of 0 delays the destroy. The default
        // delay is 500 seconds.
        yield return new WaitForSeconds(autoDestroyTime);      
        Destroy(gameObject);
    }

    
}
