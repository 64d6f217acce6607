using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes random simple polygons out of point prefabs on the XZ plane, inside this object's area:
/// its position plus or minus half its lossyScale in x and z, at its height.
/// </summary>
public class PolyFactory : MonoBehaviour {
	
	/// <summary>
	/// The point prefab; each point carries a LineRenderer for the side that leaves it.
	/// </summary>
	public GameObject ponto;
	/// <summary>
	/// Points are kept at least this far apart when the area allows it.
	/// </summary>
	public float distMinima = 1f;
	
	/// <summary>
	/// Two peasants rule: from the leftmost point to the rightmost through the points above the
	/// line joining them, then back through the points below it, each way ordered by x. The result
	/// is a simple polygon in drawing order.
	/// </summary>
	public Transform[] GeraTwoPeasantsPoly(int n){
		List<Vector3> posits = new List<Vector3>();
		for (int i = 0; i < n; i++){
			posits.Add(SorteiaPosit(posits));
		}
		
		posits.Sort(delegate(Vector3 a, Vector3 b){ return a.x.CompareTo(b.x); });
		Vector3 esq = posits[0];
		Vector3 dir = posits[posits.Count - 1];
		
		List<Vector3> ordem = new List<Vector3>();
		List<Vector3> abaixo = new List<Vector3>();
		ordem.Add(esq);
		for (int i = 1; i < posits.Count - 1; i++){
			// Positive cross product: the point lies on the +z side of the line from esq to dir.
			float lado = (dir.x - esq.x) * (posits[i].z - esq.z) - (dir.z - esq.z) * (posits[i].x - esq.x);
			if (lado > 0){
				ordem.Add(posits[i]);
			}else{
				abaixo.Add(posits[i]);
			}
		}
		if (posits.Count > 1){
			ordem.Add(dir);
		}
		for (int i = abaixo.Count - 1; i >= 0; i--){
			ordem.Add(abaixo[i]);
		}
		
		Transform[] pontos = new Transform[ordem.Count];
		for (int i = 0; i < ordem.Count; i++){
			GameObject go = Instantiate(ponto, ordem[i], ponto.transform.rotation) as GameObject;
			pontos[i] = go.transform;
			// The line starts folded onto its point until the player drags it.
			LineRenderer lr = go.GetComponent<LineRenderer>();
			lr.SetPosition(0, ordem[i]);
			lr.SetPosition(1, ordem[i]);
		}
		return pontos;
	}
	
	private Vector3 SorteiaPosit(List<Vector3> outros){
		Vector3 meio = transform.position;
		Vector3 tam = transform.lossyScale * 0.5f;
		Vector3 p = meio;
		// A limited number of tries, so a crowded area still gives its points.
		for (int tentativa = 0; tentativa < 30; tentativa++){
			p = new Vector3(Random.Range(meio.x - tam.x, meio.x + tam.x), meio.y, Random.Range(meio.z - tam.z, meio.z + tam.z));
			bool longe = true;
			foreach (Vector3 o in outros){
				if ((o - p).sqrMagnitude < distMinima * distMinima){
					longe = false;
					break;
				}
			}
			if (longe){
				break;
			}
		}
		return p;
	}
}
