/*
 * When the controlled character uses a SuperSkill, turns on one random camera from the set and
 * turns the rest off. It restarts that camera's tween if present and turns the camera off after
 * the skill's length.
 */
using UnityEngine;

public class SuperCamera : MonoBehaviour
{
    public Camera[] cams;
    Camera cam;
    public float duration;

    void OnEnable()
    {
        // Controller.Instance must exist at enable time; the disable path checks for it because it
        // may already be gone.
        Controller.Instance.ch.onUseSkill += OnUseSkill;
    }

    void OnDisable()
    {
        if (Controller.Instance)
            Controller.Instance.ch.onUseSkill -= OnUseSkill;
    }

    void OnUseSkill(BaseSkill obj)
    {
        if(obj is SuperSkill)
        {
            ShowCam();
            Invoke("HideCam", obj.GetLength());
        }
    }

    void ShowCam()
    {
        // Exactly one camera in the set stays enabled.
        cam = cams[Random.Range(0, cams.Length)];
        foreach (var c in cams)
            c.enabled = (c == cam);
        var tw = cam.GetComponent<UITweener>();
        if(tw)
        {
            tw.ResetToBeginning();
            tw.Play(true);
        }
    }

    void HideCam()
    {
        cam.enabled = false;
    }
}
