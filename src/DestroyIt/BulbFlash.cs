using UnityEngine;
using UnityEngine.EventSystems;

namespace DestroyIt
{
    public class BulbFlash : MonoBehaviour
    {
        // Remove the Powered tag from the parent of the flash after 1 frame so the flash lasts no more than 1 frame
        private void OnEnable()
        {
            StartCoroutine(RemovePower());
        }

        private System.Collections.IEnumerator RemovePower()
        { 
            // Waiting one frame lets the Powered tag be seen for exactly one frame.
            yield return 0; // Let 1 frame pass first
            var parent = transform.parent;
            // A flash without a parent has nothing to unpower.
            if (parent != null)
            {
                parent.gameObject.RemoveTag(Tag.Powered);
                parent.gameObject.RemoveComponent<PoweredTag>();
            }
            StopCoroutine("RemovePower");
        }
    }
}
