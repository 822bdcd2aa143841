using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(SkinnedMeshRenderer))]
public class SkinnedMeshBoneRetargeter : MonoBehaviour
{
    public SkinnedMeshRenderer targetRenderer;
    void Start()
    {
        // get the bones from the other skinned mesh
        var targetBonesArray = targetRenderer.bones;
        // map the bones by name so we can get the from the hierarchy by name.
        var targetBones = new Dictionary<string, Transform>();
        foreach (Transform t in targetBonesArray)
        {
            // If two bones share a name, the later one wins.
            targetBones[t.name] = t;
        }

        // get our renderer
        var renderer = GetComponent<SkinnedMeshRenderer>();
        // obtain the bone array
        var bones = renderer.bones;
        for (int i = 0; i < bones.Length; ++i)
        {
            var name = bones[i].name;
            // On a miss, TryGetValue writes null into bones[i]. A second lookup then replaces '_'
            // with ':', so "a_b" becomes "a:b". If both lookups fail, the slot stays null.
            if (!targetBones.TryGetValue(name, out bones[i]))
            {
                name = name.Replace('_', ':');
                if (!targetBones.TryGetValue(name, out bones[i]))
                {
                    Debug.LogError("failed to get bone: " + name);
                }
            }
        }
        // set the bones back
        renderer.rootBone = targetRenderer.rootBone;
        // The edited array takes effect only once it is assigned back to the renderer.
        renderer.bones = bones;
    }
}
