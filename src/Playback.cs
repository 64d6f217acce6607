using UnityEngine;

/// <summary>
/// Shared controller for the Animatrox loops: several animations can hold the same instance, so
/// changing estado or velocidade here affects all of them at once.
/// </summary>
public class Playback {
	
	/// <summary>
	/// tocar advances the animation, pausar holds it where it is, finalizar ends the loop.
	/// </summary>
	public enum EnumEstadoPlayback {tocar, pausar, finalizar}
	
	public EnumEstadoPlayback estado = EnumEstadoPlayback.tocar;
	
	/// <summary>
	/// Speed multiplier read by the loops every frame; 1 is the original speed.
	/// </summary>
	public float velocidade = 1f;
}
