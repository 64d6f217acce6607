using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Random draws without repetition: every item added comes out once (once per copy) before any
/// comes out again. When the bag runs empty it is refilled with everything added, so Get never
/// runs out.
/// </summary>
public class ShuffleBag<T> {
	
	private List<T> itens = new List<T>();
	private List<T> restantes = new List<T>();
	
	/// <summary>
	/// Puts amount copies of item in the bag; they can be drawn right away.
	/// </summary>
	public void Add(T item, int amount){
		for (int i = 0; i < amount; i++){
			itens.Add(item);
			restantes.Add(item);
		}
	}
	
	/// <summary>
	/// Draws one item at random and keeps it out until the bag is refilled. An empty bag that never
	/// had anything added returns the default value.
	/// </summary>
	public T Get(){
		if (restantes.Count == 0){
			if (itens.Count == 0){
				return default(T);
			}
			restantes.AddRange(itens);
		}
		int index = UnityEngine.Random.Range(0, restantes.Count);
		T item = restantes[index];
		// The last item fills the hole, so removing costs nothing.
		restantes[index] = restantes[restantes.Count - 1];
		restantes.RemoveAt(restantes.Count - 1);
		return item;
	}
}
