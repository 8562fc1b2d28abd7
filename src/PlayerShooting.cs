/*
 * Fires a hitscan shot along this object's forward whenever the right joystick is off centre and
 * at least timeBetweenBullets seconds have passed. Each shot resets the shared timer, plays sound,
 * light and particles, draws a line, and damages any EnemyHealth on the first Shootable-layer
 * collider within range. The same timer hides the line and light shortly after each shot.
 */
using UnityEngine;

public class PlayerShooting : MonoBehaviour
{ 
    public int damagePerShot = 20;
    public float timeBetweenBullets = 0.15f;
    public float range = 100f;
				public Joystick joyStickRight;
    /// <summary>
    /// Sets the fraction of timeBetweenBullets that the line and light stay visible: 0.15 × 0.2 =
    /// 0.03 s by default.
    /// </summary>
    float effectsDisplayTime = 0.2f;

    float timer;
    Ray shootRay;
    RaycastHit shootHit;
    int shootableMask;
    ParticleSystem gunParticles;
    LineRenderer gunLine;
    AudioSource gunAudio;
    Light gunLight;

    void Awake ()
    {
        // Only colliders on the Shootable layer are hit.
        shootableMask = LayerMask.GetMask ("Shootable");
        gunParticles = GetComponent<ParticleSystem> ();
        gunLine = GetComponent <LineRenderer> ();
        gunAudio = GetComponent<AudioSource> ();
        gunLight = GetComponent<Light> ();
    }

    void Update ()
    {
        timer += Time.deltaTime;

					// Any nonzero stick deflection fires, at most once per interval, because Shoot
					// zeroes the timer.
					if(joyStickRight.position.x != 0 || joyStickRight.position.y != 0 ) {
						if(timer >= timeBetweenBullets) {
			                Shoot ();
			            }
				}

        if(timer >= timeBetweenBullets * effectsDisplayTime)
        {
            DisableEffects ();
        }
    }

    public void DisableEffects ()
    {
        gunLine.enabled = false;
        gunLight.enabled = false;
    }

    void Shoot ()
    {
        timer = 0f;
        gunAudio.Play ();
        gunLight.enabled = true;
        // Stopping before playing restarts the particle burst even if the previous one is still
        // running.
        gunParticles.Stop ();
        gunParticles.Play ();
        gunLine.enabled = true;
        gunLine.SetPosition (0, transform.position);
        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;
        if(Physics.Raycast (shootRay, out shootHit, range, shootableMask))
        {
            // Colliders without EnemyHealth still stop the ray, and the line ends at the hit.
            EnemyHealth enemyHealth = shootHit.collider.GetComponent <EnemyHealth> ();
            if(enemyHealth != null)
            {
                enemyHealth.TakeDamage (damagePerShot, shootHit.point);
            }
            gunLine.SetPosition (1, shootHit.point);
        }
        else
        {
            // A miss draws the line out to full range.
            gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
        }
    }
}
