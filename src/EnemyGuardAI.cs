/*
 * Drives an enemy guard through a small state machine. Each Update copies nextState into
 * currentState and runs that state's handler, except while attacking, when the Attack coroutine
 * owns the state until it ends. Idle looks for a Player-tagged collider within viewDistance, and
 * raycastfire's ShootingEvent also forces an attack through AlertToAttack. While attacking, Update
 * turns the guard toward the player and chases to within runDistance, and the coroutine raycasts
 * forward every FireInterval and sends damage to a hit player. At zero health the dead state plays
 * the death animation, can burn the material, then strips the components and reports the kill to
 * EnemyManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemyGuardAI : MonoBehaviour
{
    /// <summary>
    /// Reused for every shot: the origin is half a unit above the guard and the direction is its
    /// forward axis.
    /// </summary>
    Ray sight;
    bool PlayerDetected;
    /// <summary>
    /// Radius of the overlap sphere that Idle uses to notice the player.
    /// </summary>
    public float viewDistance = 5;
    /// <summary>
    /// RunToPlayer chases while the player is farther than this and stands to shoot once within it.
    /// </summary>
    public float runDistance = 2;
    /// <summary>
    /// Maximum length of the shot raycast; anything hit within it, not only the player, triggers
    /// the laser and the attack sound.
    /// </summary>
    public float fireRange=10;
    /// <summary>
    /// Delay after death before DestroyComponents strips the object; the kill report uses a fixed
    /// 1.3 seconds instead.
    /// </summary>
    public float destroyComptime = 1.3f;

    public Animator anim;
    NavMeshAgent navAgt;
    LineRenderer lineRenderer;

    /// <summary>
    /// Taken from nextState each Update unless it is attack; Start, Attack and the death checks
    /// also set it directly.
    /// </summary>
    public Behavior currentState;

    public Behavior nextState;
    public Transform playerTarget;
    public LayerMask playerLayer;
    public float FireInterval;
    public float RotationSpeed;
    float findingInterval;
    public bool Attacked;
    public float runningSpeed;
    public Transform startTransform;
    bool interuptState;
    public bool isdead;
    public float damage;
    public float health;
    /// <summary>
    /// Copied from health in Start, so the starting health is the full-bar reference and must not
    /// be zero.
    /// </summary>
    public float TotalHealth;
    public float flyOffsetUp;
    public float flyOffsetdown;
    public bool haveGun;
    public Transform gunpoint;
    public LineRenderer laserLineRenderer;
    public playercontroller playercontrollerObj;
    public AudioSource audioSource;
    [Header("SoundsClips")]
    public AudioClip AttackSound;
    [Header("SoundsClips")]
    public AudioClip deathSound;
    [Header("SoundsClips")]
    public AudioClip hurtSound;
    public bool IsDoctorL4;
    public bool IsFlyingEnemy;
    public GameObject Wings;
    public Renderer rend;
    public bool isBurnable;
    public bool ShowHealthBar;
    public Material BurnMaterial;
    /// <summary>
    /// Grows by 0.01 every Update in the dead state and is written to _SliceAmount; it keeps
    /// growing until DestroyComponents removes this script.
    /// </summary>
    public float burningAmount;
    /// <summary>
    /// Its parent object is shown or hidden according to ShowHealthBar, and its x scale tracks the
    /// remaining health.
    /// </summary>
    public Transform healthbar;
    float healthBarCurrentX;
    public bool InteruptState { get => interuptState; set => interuptState = value; }

    // Start is called before the first frame update
    void Start()
    {
        TotalHealth = health;
        // Whenever that event is invoked, this guard switches to attack wherever it is; the
        // raycastfire instance must exist before this Start runs.
        raycastfire._instance.ShootingEvent.AddListener(AlertToAttack);
        if (haveGun)
        {
            laserLineRenderer = GetComponent<LineRenderer>();
        }
        if (!anim)
        {
            anim = GetComponent<Animator>();
        }
        if (!navAgt)
        {
            navAgt = GetComponent<NavMeshAgent>();
        }
        if (haveGun && !lineRenderer)
        {
            lineRenderer = GetComponent<LineRenderer>();
        }
        if (!audioSource)
        {
            audioSource = GetComponent<AudioSource>();
        }
        // The doctor variant holds the Inject animator bool for half a second, until InjectFalse
        // clears it.
        if (IsDoctorL4)
        {
            anim.SetBool("Inject", true);
            Invoke("InjectFalse", 0.5f);
        }
        // The first Update overwrites this with nextState, so the guard starts in whatever state
        // nextState holds.
        currentState = Behavior.idle;
        if (IsFlyingEnemy)
        {
            StartCoroutine(flyingSimulate());
        }

        // Starts the burn at zero slice amount; Update raises it after death.
        if (isBurnable && BurnMaterial)
        {
            rend = GetComponentInChildren<SkinnedMeshRenderer>();
            BurnMaterial.SetFloat("_SliceAmount", 0);
        }

        if (ShowHealthBar)
        {
            healthbar.parent.gameObject.SetActive(true);
        }
        else
        {
            healthbar.parent.gameObject.SetActive(false);
        }

    }

    void InjectFalse()
    {
        CancelInvoke("InjectFalse");
        anim.SetBool("Inject", false);
    }

    /// <summary>
    /// Every 5 real seconds while alive, it moves the guard a fraction toward a random height up to
    /// 10 units above or below. Lerp uses t = Time.deltaTime, so at 60 fps (about 0.016) the guard
    /// moves at most about 0.16 units.
    /// </summary>
    IEnumerator flyingSimulate()
    {
        while (health > 0)
        {
            yield return new WaitForSecondsRealtime(3);
            transform.position = Vector3.Lerp(transform.position,
                new Vector3(transform.position.x, transform.position.y + Random.Range(-10f, 10f), transform.position.z),
                Time.deltaTime);
            Debug.Log("position flying simulater ");
            yield return new WaitForSecondsRealtime(2f);
        }
        yield return null;
    }
    private void Update()
    {
        // While attacking, state changes are held back so the Attack coroutine is started only
        // once; it sets the state itself when it ends.
        if (currentState != Behavior.attack)
        {
            currentState = nextState;
            switch (currentState)
            {
                case Behavior.idle:
                    Idle();
                    break;
                case Behavior.walk:
                    Search();
                    break;
                case Behavior.run:
                    Run();
                    break;
                case Behavior.attack:
                    StartCoroutine(Attack());
                    break;
                case Behavior.dead:
                    Dead();
                    // Burning advances every frame, because the dead state runs again on each
                    // Update; Dead itself acts only once through isdead.
                    if (isBurnable && BurnMaterial)
                    {
                        rend.material = BurnMaterial;
                        BurnMaterial.SetFloat("_SliceAmount", burningAmount += 0.01f);
                    }
                    break;
            }
        }

        if (ShowHealthBar)
        {
            if (health>=0f)
            {

                // For example, 30 of 120 health gives an x scale of 0.25; the health >= 0 check
                // keeps the bar from taking a negative scale.
                healthBarCurrentX = ((health / TotalHealth));
                Debug.Log("heath bar x : " + healthBarCurrentX);
                healthbar.localScale =
                       new Vector3(healthBarCurrentX, 1, 1);
            }
        }
        // Chasing and turning run here every frame, next to the Attack coroutine, which only
        // handles shooting.
        if (currentState == Behavior.attack && health > 0 && playerTarget != null)
        {
            Quaternion rotation = Quaternion.LookRotation(playerTarget.position - transform.position);
            transform.rotation =
                    Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * RotationSpeed);
            RunToPlayer();
        }
        // Setting both states sends the next Update through the dead branch, even if Attack had
        // been holding the state.
        if (health <= 0)
        {
            nextState = Behavior.dead;
            currentState = Behavior.dead;
            Debug.Log("behavior " + currentState);
            if (ShowHealthBar)
            {
                healthbar.parent.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Clears the movement animator bools and checks every frame whether the player is in view.
    /// </summary>
    void Idle()
    {
        anim.SetBool("Walk", false);
        anim.SetBool("AttackRun", false);
        anim.SetBool("AttackIdle", false);
        anim.SetBool("Walk", false);
        var playerObj = CheckIfPlayerInView();
        // A dead player is not attacked again, so a guard back from Attack stays idle.
        if (playerObj != null && playercontroller._instance.hitpoints > 0)
        {
            playerTarget = playerObj.transform;
            nextState = Behavior.attack;
        }
        if (health <= 0)
        {
            nextState = Behavior.dead;
            currentState = Behavior.dead;
            Debug.Log("behavior " + currentState);
        }
    }
    void Search()
    {
        anim.SetBool("Walk", true);
    }
    void Run()
    {

    }

    /// <summary>
    /// Update calls this every frame while dead, but isdead lets its body run only once. The object
    /// needs a Rigidbody, and deathSound is played through audioSource.
    /// </summary>
    void Dead()
    {
        if (!isdead)
        {
            anim.SetBool("AttackRun", false);
            anim.SetBool("AttackIdle", false);
            anim.SetBool("Idle", false);
            anim.SetBool("Walk", false);
            anim.SetTrigger("Dead");
            GetComponent<Rigidbody>().freezeRotation = true;
            if (playerTarget != null)
            {
                // Looks opposite to the player's forward direction, which faces the player when
                // the player is facing this guard.
                transform.rotation = Quaternion.LookRotation(-playerTarget.forward);
            }
            Invoke("DestroyComponents", destroyComptime);
            Invoke("killedCallback", 1.3f);
            audioSource.PlayOneShot(deathSound, 1f);
            if (IsFlyingEnemy && Wings)
            {
                Wings.GetComponent<Animator>().enabled = false;
            }
            isdead = true;
        }
    }

    /// <summary>
    /// Destroys every component except the Transform, including this script, which leaves the
    /// object standing as a body. Invokes still pending on a destroyed script do not run, so
    /// destroyComptime needs to stay past the 1.3-second kill report.
    /// </summary>
    void DestroyComponents()
    {
        CancelInvoke("DestroyComponents");
        if (isBurnable)
        {
            rend.enabled = false;
            BurnMaterial.SetFloat("_SliceAmount", 0f);
        }
        foreach (var component in gameObject.GetComponents<Component>())
        {
            // If your object is is a transform don't do anything just continue
            if (component is Transform)
                continue;
            Destroy(component);
        }
    }
    void killedCallback()
    {
        CancelInvoke("killedCallback");
        // Guards tagged DoctorEnemy are reported as Headkilled and all others as Enemykilled.
        if (gameObject.tag.Equals("DoctorEnemy"))
        {
            EnemyManager._instance.Headkilled();
        }
        else
            EnemyManager._instance.Enemykilled();

    }
    /// <summary>
    /// Fires along the guard's forward axis, which Update keeps turning toward the player, so a
    /// shot can hit whatever stands in between; only a Player-tagged hit receives Damage. With
    /// haveGun set, the laser line flashes for about 0.01 seconds per shot. After each
    /// FireInterval, the guard returns to idle if the player's hitpoints have run out.
    /// </summary>
    IEnumerator Attack()
    {
        while (health > 0)
        {
            sight.origin = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
            sight.direction = transform.forward;
            RaycastHit rayHit;
            if (Physics.Raycast(sight, out rayHit, fireRange))
            {
                Debug.DrawLine(sight.origin, rayHit.point, Color.red);
                if (haveGun)
                {
                    laserLineRenderer.enabled = true;
                    laserLineRenderer.SetPosition(0, gunpoint.position);
                    laserLineRenderer.SetPosition(1, rayHit.point);
                    yield return new WaitForSeconds(0.01f);
                    laserLineRenderer.enabled = false;
                }
                audioSource.PlayOneShot(AttackSound, 0.5f);
                if (rayHit.collider.tag == "Player")
                {
                    Debug.Log("Fireing at player");
                    // Caches the hit player's controller on the first hit, and later hits reuse
                    // it.
                    if (playercontrollerObj == null)
                    {
                        playercontrollerObj = rayHit.collider.GetComponent<playercontroller>();
                    }
                    // SendMessage calls any method named Damage on the player's object, passing
                    // this guard's damage amount.
                    playercontrollerObj.SendMessage("Damage", damage);
                }

                if ((rayHit.collider.tag != "Player") && (rayHit.collider.tag != "Enemy"))
                {
                    Debug.Log("fire at " + rayHit.collider.name);
                }

            }
            yield return new WaitForSeconds(FireInterval);
            if (playercontroller._instance.hitpoints <= 0)
            {
                nextState = Behavior.idle;
                currentState = Behavior.idle;
                break;
            }
        }
        if (health <= 0)
        {
            nextState = Behavior.dead;
            currentState = Behavior.dead;
            Debug.Log("behavior " + currentState);
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Ignored once dead. The lowered health is picked up by Update's check, and the Hit bool
    /// pulses for 0.1 seconds.
    /// </summary>
    public void Damage(float damage)
    {
        if (!isdead)
        {
            health -= damage;
            anim.SetBool("Hit", true);
            Invoke("FalseHit", 0.1f);
            audioSource.PlayOneShot(hurtSound, 1f);
        }
    }

    void FalseHit()
    {
        CancelInvoke("FalseHit");
        anim.SetBool("Hit", false);
    }

    /// <summary>
    /// Returns the last Player-tagged collider found on playerLayer within viewDistance, or null;
    /// the tag check filters out other objects on that layer.
    /// </summary>
    GameObject CheckIfPlayerInView()
    {
        Collider[] hitColliders;
        GameObject playerObj = null;
        hitColliders = Physics.OverlapSphere(transform.position, viewDistance, playerLayer);
        foreach (var hitCollider in hitColliders)
        {
            if (hitCollider.gameObject.CompareTag("Player"))
            {
                playerObj = hitCollider.gameObject;
            }
        }
        return playerObj;
    }

    /// <summary>
    /// Needs playerTarget to be set; Update calls this only when it is.
    /// </summary>
    public void RunToPlayer()
    {
        if (Vector3.Distance(transform.position, playerTarget.position) > runDistance)
        {
            startTransform = this.transform;
            anim.SetBool("AttackRun", true);
            if (IsFlyingEnemy)
            {
                // Flying guards move their capsule centre to flyOffsetUp while chasing and to
                // flyOffsetdown while standing.
                GetComponent<CapsuleCollider>().center = new Vector3(0, flyOffsetUp, 0);
            }
            anim.SetBool("AttackIdle", false);
            anim.SetBool("Idle", false);
            anim.SetBool("Walk", false);
            // The agent is on only while chasing and is switched off within runDistance, so it
            // does not move the guard while it stands and shoots.
            navAgt.enabled = true;
            var desiredRunPosition = transform.position + transform.forward * runningSpeed;
            NavMeshHit hit;
            // Aims for a point runningSpeed units ahead, snapped within 5 units onto the
            // "Walkable" area; with no such point the agent keeps its destination.
            bool walkable = NavMesh.SamplePosition(desiredRunPosition, out hit, 5f, 1 << NavMesh.GetNavMeshLayerFromName("Walkable"));
            transform.position = startTransform.position;
            transform.rotation = startTransform.rotation;
            if (walkable)
            {
                navAgt.SetDestination(hit.position);
            }
        }
        else
        {
            navAgt.enabled = false;
            anim.SetBool("AttackRun", false);
            if (IsFlyingEnemy)
            {
                GetComponent<CapsuleCollider>().center = new Vector3(0, flyOffsetdown, 0);
            }          
            anim.SetBool("AttackIdle", true);
            anim.SetBool("Idle", false);
            anim.SetBool("Walk", false);
        }
    }
    /// <summary>
    /// Requests attack for the next Update, which Update ignores while an attack is already
    /// running.
    /// </summary>
    public void AlertToAttack()
    {
        nextState = Behavior.attack;

        if (playerTarget == null)
        {
            // FindGameObjectWithTag returns null when no object is tagged Player, so reading
            // transform would throw.
            playerTarget = GameObject.FindGameObjectWithTag("Player").transform;
            Debug.Log("alert");
        }
    }
}
