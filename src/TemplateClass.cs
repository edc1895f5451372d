using System.Collections.Generic;
using UnityEngine;

public class TemplateClass {

	// picks a random value and takes it out of the list, so that it is not picked again
	public T PickRandomValue<T> (List<T> list) {
		int index = Random.Range (0, list.Count);
		T value = list [index];
		list.RemoveAt (index);
		return value;
	}
}
