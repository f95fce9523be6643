/*
 * Builds a fixed set of count inactive objects under poolTransform in Awake, then hands out
 * inactive ones in round-robin order.
 */
using UnityEngine;

public class Pool<T> : MonoBehaviour where T : Fish
{
    public T sample;
    public GameObject prefab;
    public Transform poolTransform;
    public int count;

    private T[] items;
    private string nameFormat;
	int index = 0;

    void MakePool()
	{
        items = new T[count];
		nameFormat = "Item";
        for (int i = 0; i < count; i++)
            {
			// An assigned sample becomes item 0, and its name becomes the prefix for the clones;
			// without one, item 0 is also cloned and named "Item0".
			if (i == 0 && sample != null)
            {
				items[0] = sample;
				nameFormat = sample.name;
            }
            else
            {
                items[i] = Instantiate(prefab).GetComponent<T>();
				items[i].name = nameFormat + i;
            }
            items[i].transform.SetParent(poolTransform);
            items[i].transform.localScale = items[0].transform.localScale;
            items[i].transform.localPosition = items[0].transform.localPosition;
            items[i].Deactivate();
		}
	}

    protected void Awake()
	{
		MakePool();
	}

	public T GetFreeItem()
	{
        int count = 0;
        // Checks each item at most once, starting after the last one returned. For example, with 3
        // items and index 2 it checks 0, 1, then 2, and it returns null if all are active.
        while (++count <= items.Length)
            {
			index++;
            if (index >= items.Length)
				index = 0;

            if (!items[index].IsActive)
                return items[index];
        }

        //agar hame active boodan maloom mishe kar bad karde!! CAUTION!
        return null;
    }

}
