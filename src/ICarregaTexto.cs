/*
 * Contract for objects that receive a text string and report an integer text code.
 */
using UnityEngine;

public interface ICarregaTexto
{
	void LoadText( string txt );
	int GetCodTxt();
}
