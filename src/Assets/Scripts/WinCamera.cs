/*
 * Victory sequence triggered by the enemy's death. All cameras switch off and the default main
 * camera shows for 2.3 seconds. Then the controller turns 180 degrees with its rotation frozen,
 * and this camera takes over with a field-of-view zoom. At the end both cameras switch off,
 * onEndAnimation fires and the referenced objects activate. Meanwhile the object follows the
 * player's head marker every frame, keeping only its yaw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WinCamera : MonoBehaviour
{
    public Camera defaultMainCam;
    public Camera cam;
    public GameObject[] referenced;
    public float targetFov;
    public float duration;
    float startFov;
    public System.Action onEndAnimation = () => { };

    void OnEnable()
    {
        // Saved so the field of view can be restored after the zoom.
        startFov = cam.fieldOfView;
        Controller.Instance.ch.enemie.onDeath += OnDeath;
    }

    void OnDisable()
    {
        if (Controller.Instance)
            Controller.Instance.ch.enemie.onDeath -= OnDeath;
    }

    void OnDeath(BaseSkill obj)
    {
        // Stopping earlier coroutines keeps a single sequence running if the death event fires
        // again.
        StopAllCoroutines();
        StartCoroutine(LerpCam());
    }

    void Update()
    {
        transform.position = UITargetHead.player.transform.position;
        transform.rotation = UITargetHead.player.transform.rotation;
        // Keeping only yaw holds the camera level.
        transform.rotation = Quaternion.Euler(0f, transform.eulerAngles.y, 0f);
    }

    IEnumerator LerpCam()
    {
        Debug.Log("win camera activated");

        foreach (var c in Camera.allCameras)
        {
            c.enabled = false;
        }

        defaultMainCam.gameObject.SetActive(true);

        defaultMainCam.enabled = true;

        yield return new WaitForSeconds(2.3f);

        Controller.Instance.transform.Rotate(Vector3.up * 180f);

        // Frozen rotation stops physics from turning the body after the 180-degree turn.
        Controller.Instance.transform.GetComponentInChildren<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

        Debug.Log("win camera switch");
        cam.enabled = true;
        defaultMainCam.enabled = false;

        var start = Time.time;
        var end = Time.time + duration;

        while(Time.time < end)
        {
            float t = (Time.time - start) / duration;
            // t goes from 0 to 1 over duration; the last frame may stop slightly short of
            // targetFov.
            cam.fieldOfView = Mathf.Lerp(startFov, targetFov, t);
            yield return null;
        }
        
        cam.fieldOfView = startFov;
        cam.enabled = false;
        defaultMainCam.enabled = false;

        onEndAnimation();
        foreach (var obj in referenced)
        {
            obj.SetActive(true);
        }
    }
}
