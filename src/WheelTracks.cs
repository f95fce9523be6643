/*
 * Leaves a trail of wheel marks from a fixed ring of track objects. Slot 0 is the sample itself
 * and the rest are prefab copies under poolTransform. Given the wheel's position, SetUp moves the
 * next slot in the ring there once the wheel has travelled far enough, so the oldest mark is
 * reused.
 */
using UnityEngine;

public class WheelTracks : MonoBehaviour {
	public GameObject prefab;
	public Transform sample;
	public Transform poolTransform;

	public int count;

	Transform[] tracks;
	Vector3 lastPosition;
	int index;

	void Start () {
		tracks = new Transform[count];
		for (int i = 0; i < count; i++) {
			if (i == 0) {
				tracks[i] = sample;
			}
			else {
				tracks[i] = Instantiate(prefab).transform;
				tracks[i].SetParent(poolTransform);
				tracks[i].localPosition = sample.localPosition;
				tracks[i].name = sample.name + i.ToString();
			}
		}
	}

    public void SetUp(Vector3 position, float z) {
        position.z = z;
        Vector3 diff = position - lastPosition;
        diff.z = 0;
		float dist = diff.magnitude;
        // A mark is placed only after more than 0.35 units of x/y travel from the last mark, and
        // lastPosition starts at the origin. index is raised before use, so the first mark goes to
        // slot 1.
        if (dist > 0.35f) {
            index++;
            if (index >= tracks.Length) {
                index = 0;
            }
            // Jumps of 1 unit or more keep the slot's earlier rotation.
            if (dist < 1) {
                float degree = MathHelper.GetDegrees(position, lastPosition);
                tracks[index].localRotation = Quaternion.AngleAxis(degree, Vector3.forward);
            }
            // lastPosition is stored before the offset is applied, so distances are always
            // measured between wheel positions.
            lastPosition = position;
            position.x -= 0.4f;
            position.y -= 0.3f;
            position.z += 0.1f;
            tracks[index].localPosition = position;
        }
    }
}
