/*
 * Keeps two rock instances and recycles them. Start creates both. Each time this trigger meets a
 * "spawner"-tagged collider, the spawner jumps to a new z from asaDelta.GetNewDist() and
 * repositions the rocks around itself in one of six layouts. colidiu blocks repeat triggers until
 * three frames after a spawn.
 */
using UnityEngine;
using System.Collections;

public class spawnerRocha : MonoBehaviour {
	
	public GameObject rocha;
	private Transform[] instRochas;
	private bool colidiu = false;
	private bool initialized = false;

	// Use this for initialization
	void Start () {
		instRochas = new Transform[2];
		Instanciar(true);
		initialized = true;
	}
	
	void OnTriggerEnter(Collider col){
		if(!initialized) return;
		
		if(col.tag == "spawner" && !colidiu){
			colidiu = true;
			Instanciar(false);
		}
	}
	
	private void Instanciar(bool firstSpawn){
		Vector3 pos = transform.position;
		pos.z = asaDelta.GetNewDist();
		// On the first spawn the new z is fetched but then replaced by the reread below, so the
		// initial rocks sit at the spawner's own z.
		if(!firstSpawn) transform.position = pos;
		
		pos = transform.position; 
		Vector3 rot = new Vector3(270, 270, 0);
		// Integer Random.Range excludes 6, so sorteio runs from 0 to 5.
		int sorteio = Random.Range(0, 6);
		
		switch(sorteio){
		case 0:
			pos.x += 10;	
			pos.y -= 10;
			break;
		case 1:
			pos.x -= 10;	
			pos.y -= 10;
			break;
		case 2:
			pos.y += 7;
			rot.x += 90;
			break;
		case 3:
			pos.y -= 5;
			rot.x += 90;
			break;
		// Cases 4 and 5 place the second rock 12 units to one side and the first rock 4 units to
		// that same side. For example, case 4 puts them at x+12 and x+4, both 10 below the
		// spawner.
		case 4: //2 rochas -(
			pos.y -= 10;
			pos.x += 12;
			if(firstSpawn){
				instRochas[1] = (Instantiate(rocha, pos, Quaternion.Euler(
					rot.x, rot.y, rot.z) 
				) as GameObject).transform;
			}else{
				instRochas[1].position = pos;
				instRochas[1].rotation = Quaternion.Euler(rot);
			}
			rot.z = 90;
			pos.x -= 8;			
			break;
		case 5: //2 rochas -)
			pos.y -= 10;
			pos.x -= 12;
			rot.y = 0;
			if(firstSpawn){
				instRochas[1] = (Instantiate(rocha, pos, Quaternion.Euler(
					rot.x, rot.y, rot.z) 
				) as GameObject).transform;
			}else{
				instRochas[1].position = pos;
				instRochas[1].rotation = Quaternion.Euler(rot);
			}
			rot.y =180;
			pos.x += 8;
			break;
		default:
			break;
		}
		
		if(firstSpawn){
			instRochas[0] = (Instantiate(rocha, pos, Quaternion.Euler(rot.x, rot.y, rot.z) 
			) as GameObject).transform;
			// In cases 0 to 3, slot 1 is still empty here, so a copy is created on top of rock 0.
			// Later spawns in those cases leave rock 1 where it last was.
			if(instRochas[1] == null){
				instRochas[1] = (Instantiate(rocha, instRochas[0].position, 
					instRochas[0].rotation) as GameObject).transform;
			}
		}else{
			instRochas[0].position = pos;
			instRochas[0].rotation = Quaternion.Euler(rot.x, rot.y, rot.z);
		}
		StartCoroutine(ResetColisao());
	}
	
	/// <summary>
	/// Waiting three frames lets the current overlap pass before another trigger can spawn.
	/// </summary>
	IEnumerator ResetColisao(){
		yield return null;
		yield return null;
		yield return null;
		colidiu = false;
	}
}
