/*
 * Attacks on the left mouse button at most once per tiempoEntreAtaques seconds, taking one life
 * from each Serpiente-tagged collider inside a circle of radius Radio around ControladorAtaque.
 * The cooldown only runs while the game is neither paused nor over.
 */
using UnityEngine;

public class Player_Ataque : MonoBehaviour
{
    [SerializeField]
    private float Radio;
    [SerializeField] 
    private Transform ControladorAtaque;
    [SerializeField]
    private Animator AtacarAnimator;

    // Estos son pa que no se pueda atacacar spameando
    [SerializeField] 
    private float tiempoEntreAtaques; 
    private float tiempoSiguienteAtaque;
   
   
    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.GameOver == false && GameManager.Instance.Pausa == false)
        {
            // Counts down in scaled time; e.g. with 0.5, the next click is accepted once half a
            // second of play has passed.
            if (tiempoSiguienteAtaque > 0)
            {
                tiempoSiguienteAtaque -= Time.deltaTime;
            }
            if (Input.GetKeyDown(KeyCode.Mouse0) && tiempoSiguienteAtaque <= 0)
            {

                Ataque();
                tiempoSiguienteAtaque = tiempoEntreAtaques;
            }
        }
        
    }
    private void Ataque() 
    {
        AtacarAnimator.SetTrigger("Ataquar");

        Collider2D[] objetos = Physics2D.OverlapCircleAll(ControladorAtaque.position, Radio);

        for (int i = 0; i < objetos.Length; i++) 
        {
            if (objetos[i].gameObject.CompareTag("Serpiente")) 
            {
                // Serpiente checks Vida in its own Update and respawns at 0 or below.
                objetos[i].gameObject.GetComponent<Serpiente>().Vida-=1;
            }
        }

    }
    private void OnDrawGizmos() 
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(ControladorAtaque.position, Radio);
    }
  
}
