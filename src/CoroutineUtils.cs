/*
 * Linearly moves a transform from one point to another over duration_sec seconds, updating once
 * per frame, and finishes by setting the exact destination; callers yield on it to wait until the
 * move ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoroutineUtils : MonoBehaviour {
    public static IEnumerator MoveObjectOverTime(
        Transform target,
        Vector3 initial_pos,
        Vector3 dest_pos,
        float duration_sec) {
            var initial_time = Time.time;
            float progress = (Time.time - initial_time) / duration_sec;
            while (progress < 1) {
                progress = (Time.time - initial_time) / duration_sec;
                Vector3 new_pos = Vector3.Lerp(initial_pos, dest_pos, progress);
                target.position = new_pos;
                yield return null;
            }
            target.position = dest_pos;
        }
}
