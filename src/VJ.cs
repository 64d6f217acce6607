/*
 * Turns touches into a virtual joystick direction and into pressed states for the first two button
 * GUITextures, all placed in viewport units. Start sizes the joystick background from a stored
 * size choice and puts the buttons on the other side of the screen. Each frame, Update gives a
 * touch to the joystick through the single finger id in lastFinger, or else to the buttons. The
 * joystick writes a direction with a dead zone into dir, and GetBotao reads button state. A button
 * stays held only while the finger that pressed it is still on screen.
 */
using UnityEngine;


public class VJ : MonoBehaviour
{
  public Vector2 dir;
  public GUITexture joystickBG;
  public GUITexture joystick;
  public Vector2 origin;
  public GUITexture[] botoesTexts;
  private bool[] botoes;
  public int[] idBotoes;
  private bool[] achouDedo;
  
  public bool ladoEsquerdo = true;
  public float size = 0.2f;
  public float maxDir = 1;
  public int lastFinger = -1;
  /// <summary>
  /// Width over height. Multiplying a y scale by it keeps the background square on screen: at
  /// 1920x1080 the ratio is 1.78, so size 0.2 gives a 0.2 x 0.356 scale.
  /// </summary>
  private float screenRatio = (float)Screen.width/(float)Screen.height;
  
  void Start ()
  {
    transform.parent = null;
    botoes = new bool[botoesTexts.Length];
    idBotoes = new int[botoes.Length];
    achouDedo = new bool[botoes.Length];
    // Any value other than 0, 1 or 2 keeps the size set in the inspector.
    switch (DataHandler.GetJoySize ())
    {
    case 0:
      size = 0.1f;	
      break;
    case 1:
      size = 0.15f;	
      break;
    case 2:
      size = 0.2f;	
      break;
    }
    joystickBG.transform.localScale = new Vector3 (size, size * screenRatio, 0);
    joystick.transform.localScale = new Vector3 (0.4f, 0.4f, 0);
    if(ladoEsquerdo)
    {
      // Centres the background 0.7 sizes in from the bottom-left corner, or from the bottom-right
      // when ladoEsquerdo is false. The y offset is scaled by screenRatio, as the height is.
      joystickBG.transform.position = new Vector3 (size*0.7f, size * 0.7f * screenRatio);
    }
    else
    {
      joystickBG.transform.position = new Vector3(1f - size*0.7f, size * 0.7f * screenRatio);
    }

    InicializaBotoes (ladoEsquerdo);
    
    origin = transform.position;
    
    lastFinger = -1;
  }

  /// <summary>
  /// Places button 0 0.6 sizes in from the side opposite the joystick. With a second button, button
  /// 0 moves up by 20% of its height, and button 1 goes one button width further in and 20% of
  /// button 0's height lower than its own current y.
  /// </summary>
  void InicializaBotoes (bool ladoEsquerdo)
  {
    if (botoes.Length >= 1)
    {
      botoesTexts[0].transform.localScale = joystick.transform.localScale * 1.5f;
      idBotoes [0] = -1;
      if (ladoEsquerdo)
      {
        botoesTexts [0].transform.position = new Vector3 (1f - size * 0.6f, botoesTexts[0].transform.position.y);
      } 
      else
      {
        botoesTexts [0].transform.position = new Vector3 (size * 0.6f, botoesTexts[0].transform.position.y);
      }
      
      if (botoes.Length >= 2)
      {
        botoesTexts [0].transform.Translate(0f, botoesTexts[0].transform.localScale.y * 0.2f, 0f);
        botoesTexts[1].transform.localScale = joystick.transform.localScale * 1.5f;
        idBotoes [1] = -1;
        if (ladoEsquerdo) {
          botoesTexts [1].transform.position = new Vector3 (1f - size * 0.6f - botoesTexts[0].transform.lossyScale.x, botoesTexts[1].transform.position.y - botoesTexts[0].transform.lossyScale.y * 0.2f);
        } else {
          botoesTexts [1].transform.position = new Vector3 (size * 0.6f + botoesTexts[0].transform.lossyScale.x, botoesTexts[1].transform.position.y - botoesTexts[0].transform.lossyScale.y * 0.2f);
        }
      }
    }
  }

  /// <summary>
  /// id must be below the number of button textures.
  /// </summary>
  public bool GetBotao (int id)
  {
    return botoes [id];
  }
  
  void Update ()
  {
    // Cleared each frame so that, after the touch loop, any button whose finger was not seen is
    // released.
    for (int i=0; i<botoes.Length; i++)
    {
      achouDedo [i] = false;
    }
    
    if (Input.touchCount > 0)
    {
      for (int i=0; i<Input.touches.Length; i++)
      {
        // A touch can claim the joystick only if it begins on the background while no finger holds
        // it. A finger that slides onto it later is ignored.
        if (lastFinger == -1)
        {
          if (Input.GetTouch (i).phase == TouchPhase.Began)
          {
            if (joystickBG.HitTest (Input.GetTouch (i).position))
            {
              lastFinger = Input.GetTouch (i).fingerId;
            }
          }
        }

        if (lastFinger == Input.GetTouch (i).fingerId)
        {
          if (Input.GetTouch (i).phase == TouchPhase.Ended || Input.GetTouch (i).phase == TouchPhase.Canceled)
          {
            lastFinger = -1;
            joystick.transform.localPosition = Vector3.zero;
            dir = Vector2.zero;
          } 
          else
          {
            // Moves the knob to the finger. It then reads the knob's local position to clamp it to
            // a circle of radius maxDir around its parent's origin.
            Vector2 newPos = Camera.main.ScreenToViewportPoint (Input.GetTouch (i).position);
            joystick.transform.position = newPos;
            Vector3 pos = joystick.transform.localPosition;
            float dist = pos.x * pos.x + pos.y * pos.y;
            if (dist > maxDir * maxDir)
            {
              pos = (pos - Vector3.zero).normalized * maxDir;
            }
            
            // Assigning the Vector2 viewport point zeroes z, so z is set back to 10 before the
            // write.
            pos.z = 10;
            joystick.transform.localPosition = pos;
            
            dir.x = Map (pos.x, -maxDir, maxDir, -1, 1);
            dir.y = Map (pos.y, -maxDir, maxDir, -1, 1);

            // Dead zone: components within ±0.1 become 0, and the rest are rescaled so the output
            // still reaches ±1. For example, 0.55 becomes (0.55 − 0.1) / 0.9 = 0.5.
            if(dir.x < 0.1f && dir.x > -0.1f) dir.x = 0f;
            if(dir.y < 0.1f && dir.y > -0.1f) dir.y = 0f;

            if(dir.x > 0.1f)
            {
              dir.x = Map (dir.x, 0.1f, 1, 0, 1);
            }
            else if(dir.x < -0.1f)
            {
              dir.x = Map (dir.x, -0.1f, -1, 0, -1);
            }

            if(dir.y > 0.1f)
            {
              dir.y = Map (dir.y, 0.1f, 1, 0, 1);
            }
            else if(dir.y < -0.1f)
            {
              dir.y = Map (dir.y, -0.1f, -1, 0, -1);
            }
          }
        } 
        else if (botoesTexts.Length> 0)
        {
          bool btn1 = botoesTexts [0].HitTest (Input.GetTouch (i).position);
          if (!botoes [0] && btn1)
          {
            idBotoes [0] = Input.GetTouch (i).fingerId;
            botoes [0] = true;
          }
          else if(botoes.Length > 1)
          {
            bool btn2 = botoesTexts [1].HitTest (Input.GetTouch (i).position);
            if(!botoes[1] && btn2)
            {
              idBotoes[1] = Input.GetTouch (i).fingerId;
              botoes[1] = true;
            }
          }
         
          // Keeps the button held while this finger is down, even after it slides off the button.
          if (Input.GetTouch (i).fingerId == idBotoes [0])
          {
            achouDedo [0] = true;
          }
          else if(botoes.Length > 1)
          {
            if (Input.GetTouch (i).fingerId == idBotoes[1])
            {
              achouDedo[1] = true;
            }
          }
        }
      }
    }
    
    for (int i=0; i<botoes.Length; i++)
    {
      if (!achouDedo [i])
      {
        botoes [i] = false;
        idBotoes [i] = -1;
      }
    }
  }

  private void OnApplicationPause(bool pause)
  {
    // Drops the joystick finger, so after resuming a new touch must claim it.
    lastFinger = -1;
    if(pause) mainController.PauseGame (true);
  }
  
  /// <summary>
  /// Linear remap of x from [in_min, in_max] to [out_min, out_max], without clamping. in_min and
  /// in_max must differ.
  /// </summary>
  public float Map (float x, float in_min, float in_max, float out_min, float out_max)
  {
    return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
  }
}
