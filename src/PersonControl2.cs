/*
 * Drives one character, human or zombie, in a level. At Start it picks the mesh, textures, tag and
 * animator flags from person_actual_type, and each Update reads the animator's base-layer state to
 * run the bite and turn-into-zombie steps. Update also walks the body through the intermediate
 * waypoints toward targetOfthePerson, easing actualspeed toward targetspeed. Most timing goes
 * through Invoke, InvokeRepeating and coroutines called by string name, so method names are part
 * of how the class works. Damage arrives through activaBody, which plays a hit reaction and lowers
 * the progress bar, or, once damage_objetive is reached, builds a jointed ragdoll and schedules
 * destruction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PersonControl2 : MonoBehaviour
{
    /// <summary>
    /// Supplies the spawn player values, look_position and endgame flag. When it is null, Start
    /// leaves player_ubicacion at 0 and activarzombie schedules no ambient audio.
    /// </summary>
    public AutoFireCS autofirecs;
    /// <summary>
    /// Ensures autofirecs.humano_atacado is reported at most once, from convierteenzombie.
    /// </summary>
    private bool sendtoautofire;

    /// <summary>
    /// While true, Update eases actualspeed toward targetspeed and sends it to the animator. It is
    /// set by starttowalk, or directly by activarzombie when there is no walk delay.
    /// </summary>
    public bool isActive;
    public bool findejuego;
    /// <summary>
    /// Index into human_bodies, human_maintextures and zombie_maintextures, so it must be in range
    /// for every array the chosen type reads.
    /// </summary>
    public int cuerpo_id;

    public Renderer bodyrenderer;
    public SkinnedMeshRenderer meshrenderer;
    public Mesh[] human_bodies;

    public Texture[] human_maintextures;
    public Texture[] zombie_maintextures;

    public Texture neckbloodTexture;
    public Material DecalMaterial;

    /// <summary>
    /// Two-slot array of the body material plus DecalMaterial. Slot 1 is what addDecalTexture,
    /// changeValueDecalTexture and changeDecalTextureToZombie address.
    /// </summary>
    private Material[] materialestotales;

    public Texture zombieTexture;

    /// <summary>
    /// Accumulated damage at or above this value triggers the ragdoll. It also scales the progress
    /// bar, the slowdown at 50%, the hit delay at 25% and the dog-attack cutoff at 80%.
    /// </summary>
    public float damage_objetive = 100;

    /// <summary>
    /// Renderer materials saved before the radar slot is appended, so RemoveRadarMaterial can put
    /// them back.
    /// </summary>
    private Material[] materiales_preradar;

    private Material[] materiales_preSpankys;
    /// <summary>
    /// Set only by AddSpankyMaterial, so RemoveSpankysMaterial restores materiales_preSpankys only
    /// after a matching Add.
    /// </summary>
    private bool materiales_preSpankys_assigned;

    private Animator anim;
    /// <summary>
    /// Refreshed from layer 0 on each Update that is not frozen, and read by changehumanlook.
    /// </summary>
    public AnimatorStateInfo currentBaseState;
    private AnimatorStateInfo nextBaseState;
    private CapsuleCollider col;

    /// <summary>
    /// Per check_person_type: 0 is a human, 1 a zombie that starts with "mordido" and is held at
    /// zero speed, 2 a plain zombie, 3 starts with "bitgrounddown" and 4 with "downzombie".
    /// zombietype2 turns 1 into 2.
    /// </summary>
    public int person_actual_type;
    public int isobjetive;

    /// <summary>
    /// Squared distance most recently measured in Update. Below 15 it sets activar_cam_muerte.
    /// </summary>
    public float sqrDistmax = 10.0f;
    
    public Transform initialpos;
    public Transform targetOfthePerson;
    /// <summary>
    /// waypoints_intermedios, waittimes and spawnIDs are consumed together: reaching a waypoint
    /// removes the head of all three and then reads the new head of spawnIDs. spawnIDs therefore
    /// needs one more entry than there are waypoints.
    /// </summary>
    public List<Transform> waypoints_intermedios;
    public List<float> waittimes;
    /// <summary>
    /// True while DelaySpeed is waiting. action_attack checks it so it does not start a second
    /// delay.
    /// </summary>
    private bool iswaittime;

    public int initial_spawnID;
    public List<int> spawnIDs; // cuando un zombie esta patrullando puede cambiar de patrulla
    public int actual_spawnID;

    /// <summary>
    /// actualspeed moves toward targetspeed at 0.5 units per second. startspeed is the value
    /// starttowalk and humano_to_zombie restore.
    /// </summary>
    public float actualspeed;
    public float targetspeed;
    public float startspeed;

    /// <summary>
    /// Delays in seconds from activation. For types 3 and 4, start_to_up triggers the rise, and
    /// walking starts after start_to_up plus start_to_walk: with 2 and 3, the rise is at 2 s and
    /// the walk at 5 s.
    /// </summary>
    public float start_to_up = 0.0f;
    public float start_to_walk = 0.0f;

    /// <summary>
    /// When linked, Update moves barcotransf and the character copies its pose.
    /// is_linkbarco_rotation limits the first LookAt to one frame.
    /// </summary>
    public bool islinktobarco;
    public Transform barcotransf;
    bool is_linkbarco_rotation;

    public float damage = 0.0f;

    public bool ishuman;
    public bool isdead;

    /// <summary>
    /// These flags let each animator-state reaction fire once even though Update sees the same
    /// state on many frames.
    /// </summary>
    public bool ishumanlooking;
    public bool ishumanatacado;
    public bool iszombieattacking;

    public Transform centro;

    /// <summary>
    /// Limb bones that become the ragdoll. Each gets a Rigidbody and a CharacterJoint to its
    /// parent: centro for the caderas and pecho, the caderas for the piernas, pecho for cuello and
    /// the hombros, and the hombros for the brazos.
    /// </summary>
    public Transform cadera1;
    public Transform cadera2;
    public Transform pierna1;
    public Transform pierna2;
    public Transform pecho;
    public Transform cuello;
    public Transform hombro1;
    public Transform hombro2;
    public Transform brazo1;
    public Transform brazo2;

    /// <summary>
    /// Scales movement distance per frame; updateSpeedAnimation sets it to
    /// DeadHunter.SpeedSlowMotions and back to 1.
    /// </summary>
    private float multiplier_speed_transform = 1;

    /// <summary>
    /// Guards the ragdoll branch of activaBody so the joints are built only once.
    /// </summary>
    public bool isRigidbodyActivated;

    public tk2dUIProgressBar progressBar;

    private Transform tr;

    public LayerMask onlyRaycast;

    /// <summary>
    /// Found by the name "CameraPlayer" only outside the editor modes. updateprogressbar turns the
    /// bar to face it.
    /// </summary>
    Camera cameramain;

    public GameObject bloodbiter;

    /// <summary>
    /// True when the last measured squared distance is under 15, about 3.87 units, or when there is
    /// no target.
    /// </summary>
    public bool activar_cam_muerte;

    /// <summary>
    /// Ground height from rayYaxis. Movement targets this y.
    /// </summary>
    private float posY;

	/// <summary>
	/// The freeze and slow-motion speeds are kept in separate fields so restoring one does not
	/// overwrite the value the other saved.
	/// </summary>
	private float old_anim_speed;
    private float old_anim_speed_beforespankys;
	private bool isfreezeAnimation;

    public bool start_to_walk_done;
    public bool start_to_up_done;

    /// <summary>
    /// Timestamps that unfreeze_animation uses to reschedule a starttowalk or upzombie_action that
    /// was pending when the freeze began.
    /// </summary>
    private float timeStartScript;
    private float timeStartFreezeAnimation;
    private float timeStarttowalkWhenFreeze;
    private float timeStarttoUpWhenFreeze;

    /// <summary>
    /// Idle blend ramp: current value, target, and the per-step increment that changing_idle_value
    /// adds.
    /// </summary>
    private float idle_value;
    private float idle_target;
    private float idle_diference;

    // Hashs

    static int idleState = Animator.StringToHash("Base Layer.human_idle");
    static int lookState = Animator.StringToHash("Base Layer.human_look");

    /// <summary>
    /// Compared with currentBaseState.nameHash. The strings must match the full state paths in the
    /// controller's base layer.
    /// </summary>
    static int idleAlertaState = Animator.StringToHash("Base Layer.human_idle_alerta");
    static int mirandoState = Animator.StringToHash("Base Layer.human_mirando");
    static int asustadoState = Animator.StringToHash("Base Layer.human_asustado");

    static int agachadoState = Animator.StringToHash("Base Layer.human_agachado");
    static int agonyState = Animator.StringToHash("Base Layer.agony");

    static int humanmordidoScreamState = Animator.StringToHash("Base Layer.human_mordido");
    static int zombieLocomotionState = Animator.StringToHash("Base Layer.zombie_locomotion");
    static int zombieAttackState = Animator.StringToHash("Base Layer.zombie_attack");
    static int zombieMuerdeState = Animator.StringToHash("Base Layer.zombie_neck_bite");
    static int zombieinitialScreamState = Animator.StringToHash("Base Layer.zombie_initial_scream");

    public GameObject sombrero;
    /// <summary>
    /// Ensures the hat is detached only on the first zonebody 1 hit.
    /// </summary>
    private bool sombrerofuera;

    /// <summary>
    /// Set while DelaySpeed runs. It blocks overlapping delays and suppresses the idle scream.
    /// </summary>
    private bool delayingspeed;

    /// <summary>
    /// While true, Update copies linkMovementTransform's position (and rotation if
    /// linkRotationBool) every frame, even when frozen. The ragdoll branch clears it.
    /// </summary>
    public bool linkMovementBool;
    public Transform linkMovementTransform;
    public bool linkRotationBool;
    public Vector3 linkMovementTransform_initialpos;
    /// <summary>
    /// Keeps action_dog_on from restarting until action_dog_off runs.
    /// </summary>
    private bool dog_attacking;

    public AudioClip[] audio_inicial_zombies;
    public AudioClip[] audio_injures_zombies;
    public AudioClip[] audio_attack_zombies;
    public AudioClip[] audio_dead_zombies;

    /// <summary>
    /// AudioSource on the same object; every audio path checks it for null first.
    /// </summary>
    AudioSource additional_fx;

    /// <summary>
    /// Set in Start to a value from 0 to 3. It selects the axis and sign that play_audio_1 uses to
    /// pan a zombie's sound left or right.
    /// </summary>
    private int player_ubicacion;

    /// <summary>
    /// Stops the self-rescheduling play_audio_1 chain; CancelInvoke also removes pending plain
    /// Invoke calls.
    /// </summary>
    void OnDisable()
    {
        CancelInvoke("play_audio_1");
    }

	/// <summary>
	/// anim and tr are assigned before check_person_type, which uses anim. progressBar starts full
	/// and hidden until the first hit.
	/// </summary>
	void Start()
    {
        if (bloodbiter)
        {
            bloodbiter.SetActive(false);
        }
        anim = GetComponent<Animator>();
        tr = transform;

        progressBar.Value = 1;
        progressBar.gameObject.SetActive(false);

        check_person_type();

        if (!(DeadHunter.MODE_LEVEL_EDITOR || DeadHunter.MODE_LEVEL_LOCAL_EDITOR))
        {
            GameObject tmpcam = GameObject.Find("CameraPlayer");
            if (tmpcam)
            {
                cameramain = tmpcam.GetComponent<Camera>();
            }
        }
        
        // Ground is re-probed every 1.5 s after the first second. The direct call below fills posY
        // so the Y snap uses a real height.
        InvokeRepeating("rayYaxis", 1, 1.5f);
        rayYaxis();
        tr.position = new Vector3(tr.position.x, posY, tr.position.z);

        // The random first delay of 1 to 2 s offsets the characters from each other; after that
        // the idle value changes every 6 s.
        InvokeRepeating("changeidlevalue", Random.Range(1f, 2f), 6);

        additional_fx = GetComponent<AudioSource>();
        if (additional_fx)
        {
            additional_fx.volume = DeadHunter.effects_volumen * 0.6f;
        }

        if (autofirecs)
        {
            // A nonzero offsetX_max selects the x axis for panning, otherwise z, and the sign of
            // invertX selects the direction within that axis.
            if (autofirecs.spawnplayervalues[autofirecs.spawnID].offsetX_max != 0)
            {
                if (autofirecs.spawnplayervalues[autofirecs.spawnID].invertX > 0)
                {
                    player_ubicacion = 0;// player +x  = izquierda!  x-=
                }
                else
                {
                    player_ubicacion = 1;// player -x = derecha! x+ =
                }
                
            }
            else
            {
                if (autofirecs.spawnplayervalues[autofirecs.spawnID].invertX > 0)
                {
                    player_ubicacion = 2; // player +z x+ =  
                }
                else
                {
                    player_ubicacion = 3; // player -z no se ve nada :(
                }
                
            }
        }
	}

    /// <summary>
    /// Delays add up: timeToActivate = start_to_up + start_to_walk. A zero start_to_walk makes the
    /// zombie active at once even while a rise is still pending.
    /// </summary>
    public void activarzombie()
    {
        float timeToActivate = 0;
        timeStartScript = Time.time;
        if (start_to_walk > 0)
        {
            timeToActivate += start_to_walk;
        }
        else
        {
            start_to_walk_done = true;
        }

        if (start_to_up > 0)
        {
            timeToActivate += start_to_up;
        }
        else
        {
            start_to_up_done = true;
        }

        if (start_to_up > 0 && person_actual_type == 3)
        {
            Invoke("bitgroundup_action", start_to_up);
        }

        if (start_to_up > 0 && person_actual_type == 4)
        {
            Invoke("upzombie_action", start_to_up);
        }

        if (start_to_walk > 0)
        {
            Invoke("starttowalk", timeToActivate);
        }
        else
        {
            isActive = true;
        }

        // The int overload of Random.Range excludes the maximum, so the first ambient sound comes
        // 8 to 19 s after activation.
        if (autofirecs && DeadHunter.effects_volumen > 0)
        {
            Invoke("play_audio_1", Random.Range(8, 20));
        }
    }

    /// <summary>
    /// Reschedules itself every 10 to 19 s whether or not a clip played, so the chain runs until
    /// OnDisable cancels it. Only living zombies with clips play, and only while status_game is 2.
    /// </summary>
    void play_audio_1()
    {
        if (additional_fx && audio_inicial_zombies.Length > 0 && DeadHunter.status_game == 2 && !ishuman && !isdead)
        {
            switch (player_ubicacion)
            {
                // Pan is +1 or -1 depending on which side of look_position the zombie is on along
                // the chosen axis. In case 0, x 5 against look x 2 gives pan 1.
                case 0:
                    if (tr.position.x > autofirecs.look_position.x)
                    {
                        additional_fx.pan = 1;
                    }
                    else
                    {
                        additional_fx.pan = -1;
                    }
                    break;

                case 1:
                    if (tr.position.x < autofirecs.look_position.x)
                    {
                        additional_fx.pan = 1;
                    }
                    else
                    {
                        additional_fx.pan = -1;
                    }
                    break;

                case 2:
                    if (tr.position.z < autofirecs.look_position.z)
                    {
                        additional_fx.pan = 1;
                    }
                    else
                    {
                        additional_fx.pan = -1;
                    }
                    break;
                case 3:
                    if (tr.position.z > autofirecs.look_position.z)
                    {
                        additional_fx.pan = 1;
                    }
                    else
                    {
                        additional_fx.pan = -1;
                    }
                    break;
            }

            if (DeadHunter.effects_volumen > 0)
            {
                // The clip scale of effects_volumen * 0.5 stacks on the source volume that Start
                // set to 0.6 of the same setting.
                additional_fx.PlayOneShot(audio_inicial_zombies[Random.Range(0, audio_inicial_zombies.Length)], DeadHunter.effects_volumen * 0.5f);
            }
        }
        Invoke("play_audio_1", Random.Range(10, 20));
    }

    /// <summary>
    /// Humans have no rise phase, so start_to_up_done is set at once. Unlike activarzombie, a zero
    /// start_to_walk leaves isActive unchanged here.
    /// </summary>
    public void activarhumano()
    {
        timeStartScript = Time.time;
        float timeToActivate = 0;
        start_to_up_done = true;

        if (start_to_walk > 0)
        {
            timeToActivate += start_to_walk;
        }
        else
        {
            start_to_walk_done = true;
        }

        if (start_to_walk > 0)
        {
            Invoke("starttowalk", timeToActivate);
        }
    }

    /// <summary>
    /// If frozen, it only records the time and returns; unfreeze_animation uses that time to
    /// reschedule the call.
    /// </summary>
    void starttowalk()
    {
        if (isfreezeAnimation)
        {
            timeStarttowalkWhenFreeze = Time.time;
            return;
        }

        start_to_walk_done = true;
        targetspeed = startspeed;
        isActive = true;
    }

    /// <summary>
    /// Sets the per-type look and animator flags before the first Update. The "human" and "zombie"
    /// tags set here mark the object for code that looks it up by tag.
    /// </summary>
    void check_person_type()
    {
        if (human_bodies.Length > 0)
        {
            meshrenderer.sharedMesh = human_bodies[cuerpo_id];
        }
        if (DeadHunter.resolucion == DeadHunter.calidad.baja)
        {
            meshrenderer.quality = SkinQuality.Bone1;
        }
        meshrenderer.quality = SkinQuality.Bone1;
        switch (person_actual_type)
        {
            case 0://humanmale
                actualspeed = 0;
                ishuman = true;

                // The decal slot is added before the textures are set, so materials[1] exists when
                // addDecalTexture starts the neck blood at alpha 0.
                AddDecalMaterial();
                bodyrenderer.materials[0].mainTexture = human_maintextures[cuerpo_id];

                addDecalTexture(neckbloodTexture, 0);
                meshrenderer.quality = SkinQuality.Bone1;

                gameObject.tag = "human";

                // Human limb colliders stay off until conversion in humano_to_zombie or death in
                // activaBody.
                disable_human_extremidades();
                break;
            case 1:
                actualspeed = 0;
                anim.SetTrigger("mordido");
                anim.SetBool("iszombie", true);
                ishuman = false;
                anim.SetInteger("typezombieaction", Random.Range(0, 2));
                bodyrenderer.materials[0].mainTexture = zombie_maintextures[cuerpo_id];
                gameObject.tag = "zombie";
                break;
            case 2:

                actualspeed = 0;
                ishuman = false;

                anim.SetBool("iszombie", true);
                anim.SetInteger("typezombieaction", Random.Range(0, 2));
                bodyrenderer.materials[0].mainTexture = zombie_maintextures[cuerpo_id];
                gameObject.tag = "zombie";
                break;
            case 3:
                actualspeed = 0;
                anim.SetTrigger("bitgrounddown");
                // Only body 0 gets an automatic rise after 4 s; other type 3 bodies rise through
                // activarzombie's start_to_up timer.
                if (cuerpo_id == 0)
                {
                    Invoke("bitgroundup_action", 4);
                }
                anim.SetBool("iszombie", true);
                ishuman = false;
                anim.SetInteger("typezombieaction", Random.Range(0, 2));
                bodyrenderer.materials[0].mainTexture = zombie_maintextures[cuerpo_id];
                gameObject.tag = "zombie";
                break;

            case 4:
                actualspeed = 0;
                anim.SetTrigger("downzombie");
                anim.SetBool("iszombie", true);
                ishuman = false;
                anim.SetInteger("typezombieaction", Random.Range(0, 2));
                bodyrenderer.materials[0].mainTexture = zombie_maintextures[cuerpo_id];
                gameObject.tag = "zombie";
                break;
        }
        // Sends the starting speed of 0 so the animator begins in its idle blend.
        anim.SetFloat("speed", actualspeed);
    }

    void disable_human_extremidades()
    {
        brazo1.collider.enabled = false;
        brazo2.collider.enabled = false;
        hombro1.collider.enabled = false;
        hombro2.collider.enabled = false;
        pierna1.collider.enabled = false;
        pierna2.collider.enabled = false;
    }

    void enable_human_extremidades()
    {
        brazo1.collider.enabled = true;
        brazo2.collider.enabled = true;
        hombro1.collider.enabled = true;
        hombro2.collider.enabled = true;
        pierna1.collider.enabled = true;
        pierna2.collider.enabled = true;
    }

    /// <summary>
    /// Deferred like starttowalk when frozen. start_to_up_done tells unfreeze_animation whether the
    /// rise still needs rescheduling.
    /// </summary>
    void upzombie_action()
    {
        if (isfreezeAnimation)
        {
            timeStarttoUpWhenFreeze = Time.time;
            return;
        }

        start_to_up_done = true;

        anim.SetTrigger("upandzombie");
    }

    /// <summary>
    /// Runs only while the character is nearly stopped, speed 0.1 or less. It has a 1 in 5 chance
    /// of a scream unless attacking or in a speed delay.
    /// </summary>
    void changeidlevalue()
    {
        if (anim && actualspeed <= 0.1f)
        {
            // Stops any ramp still running before a new one starts, so two ramps never add
            // increments at once.
            CancelInvoke("changing_idle_value");

            int numbertmp = Random.Range(0, 5);
            if (numbertmp == 0 && !anim.GetBool("ataca") && !delayingspeed)
            {
                anim.SetTrigger("scream");
            }

            idle_target = Random.Range(0.0f, 1.0f);

            // Steps are 5% of the gap every 0.1 s. From 0.2 to 0.8 that is 0.03 per step, and
            // cancel_idle snaps to the target after 2 s.
            idle_diference = (idle_target - idle_value) * 0.05f;

            InvokeRepeating("changing_idle_value", 0.1f, 0.1f);

            Invoke("cancel_idle", 2);
        }
    }

    void changing_idle_value()
    {
        idle_value += idle_diference;

        anim.SetFloat("idle", idle_value);
    }

    /// <summary>
    /// Ends the ramp on exactly idle_target, whatever the steps have reached by then.
    /// </summary>
    void cancel_idle()
    {
        idle_value = idle_target;
        idle_diference = 0;
        CancelInvoke("changing_idle_value");
        anim.SetFloat("idle", idle_value);
    }

    void bitgroundup_action()
    {
        anim.SetTrigger("bitgroundup");
    }

    /// <summary>
    /// Saves the current array and appends one extra slot loaded from Resources: red for zombies,
    /// green for humans. A second call before RemoveRadarMaterial saves the array that already has
    /// the radar slot.
    /// </summary>
    public void AddRadarMaterial()
    {
        if (isdead) return;

        /*SET MATERIALS*/

        materiales_preradar = new Material[bodyrenderer.materials.Length];

        materiales_preradar = bodyrenderer.materials;


        // Make a new array. 
        Material[] materials = new Material[materiales_preradar.Length + 1];

        for (int i = 0; i < materiales_preradar.Length; i++)
        {
            materials[i] = materiales_preradar[i]; // copy over original array
        }

        if (!ishuman)
        {
            Material newMaterialred = (Material)Resources.Load("materials/thinRadarRed", typeof(Material));
            materials[materiales_preradar.Length] = newMaterialred;
        }
        else
        {
            Material newMaterialgreen = (Material)Resources.Load("materials/thinRadarGreen", typeof(Material));
            materials[materiales_preradar.Length] = newMaterialgreen;
        }
        bodyrenderer.sharedMaterials = materials; // put new ones into renderer.
    }

    /// <summary>
    /// Relies on AddRadarMaterial having filled materiales_preradar. Dead characters keep whatever
    /// materials they have.
    /// </summary>
    public void RemoveRadarMaterial()
    {
        if (isdead) return;
        if (materiales_preradar.Length > 0)
        {
            bodyrenderer.sharedMaterials = materiales_preradar;
        }
    }


    /// <summary>
    /// Same append pattern with a white material, for living zombies only.
    /// </summary>
    public void AddSpankyMaterial()
    {
        if (isdead || ishuman)
        {
            return;
        }

        materiales_preSpankys_assigned = true;

        /*SET MATERIALS*/

        materiales_preSpankys = new Material[bodyrenderer.materials.Length];

        materiales_preSpankys = bodyrenderer.materials;


        // Make a new array. 
        Material[] materials = new Material[materiales_preSpankys.Length + 1];

        for (int i = 0; i < materiales_preSpankys.Length; i++)
        {
            materials[i] = materiales_preSpankys[i]; // copy over original array
        }

        Material newMaterialwhite = (Material)Resources.Load("materials/thinRadarWhite", typeof(Material));
        materials[materiales_preSpankys.Length] = newMaterialwhite;
        bodyrenderer.sharedMaterials = materials; // put new ones into renderer.
    }

    /// <summary>
    /// Not gated on isdead, so a zombie that died while highlighted still gets its saved materials
    /// back.
    /// </summary>
    public void RemoveSpankysMaterial()
    {
        if (ishuman)
        {
            return;
        }

        if (materiales_preSpankys_assigned)
        {
            materiales_preSpankys_assigned = false;
            bodyrenderer.sharedMaterials = materiales_preSpankys;
        }
    }

    /// <summary>
    /// Runs only when the renderer has one slot, so repeated calls do not add a second decal.
    /// </summary>
    void AddDecalMaterial()
    {
        if (bodyrenderer.materials.Length == 1)
        {
            materialestotales = new Material[2];
            materialestotales[0] = bodyrenderer.material;
            materialestotales[1] = DecalMaterial;
            bodyrenderer.sharedMaterials = materialestotales;
        }
    }

    void addDecalTexture(Texture mytexture, float initialalpha)
    {
        // Tint is a fixed grey of 0.62 and only the alpha varies. Slot 1 must already exist.
        bodyrenderer.materials[1].SetColor("_TintColor", new Color(0.62f, 0.62f, 0.62f, initialalpha));
    }

    /// <summary>
    /// Raises the decal alpha by 0.025 every 0.05 s until it reaches finalvalue. From 0 to 1 that
    /// is 40 steps, about 2 s.
    /// </summary>
    IEnumerator changeValueDecalTexture(float finalvalue)
    {
        float initialvalue = bodyrenderer.materials[1].GetColor("_TintColor").a;
        while (bodyrenderer.materials[1].GetColor("_TintColor").a < finalvalue)
        {
            initialvalue += 0.025f;
            {
                bodyrenderer.materials[1].SetColor("_TintColor", new Color(0.62f, 0.62f, 0.62f, initialvalue));
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    void changeDecalTextureToZombie()
    {
        if (zombieTexture)
        {
            bodyrenderer.materials[1].mainTexture = zombieTexture;
        }
    }

    /// <summary>
    /// Stops the human and plays the bite. Conversion after 9 s happens only if the mission allows
    /// more than one human death and this one stays within the limit: with 3 allowed, a count of 2
    /// converts but 3 does not.
    /// </summary>
    public void atacado(Vector3 target)
    {
        Debug.Log(transform.name + " atacado!");

        targetspeed = 0;
        anim.SetBool("iszombie", false);
        anim.SetTrigger("mordido");
        Invoke("salesangre", 0.5f);

        if (LoadMission.human_died_permitted > 1 && DeadHunter.humanos_alcanzados + 1 <= LoadMission.human_died_permitted)
        {
            changeDecalTextureToZombie();
            Invoke("humano_to_zombie", 9);
        }
    }

    /// <summary>
    /// Starts the 2-second decal fade by coroutine name, attaches the blood effect to hombro1 and
    /// hides it after 6 s.
    /// </summary>
    void salesangre()
    {
        StartCoroutine("changeValueDecalTexture", 1);

        if (bloodbiter)
        {
            bloodbiter.SetActive(true);
            bloodbiter.transform.parent = hombro1;
        }

        Invoke("endsalesangre", 6);
    }

    void endsalesangre()
    {
        if(bloodbiter)
        {
            bloodbiter.SetActive(false);
        }
    }

    /// <summary>
    /// Skipped once autofirecs reports endgame. The index is read before Remove so the parallel
    /// warning lists drop the entry that matches this human, which assumes they stay aligned with
    /// humanPersonControl.
    /// </summary>
    void humano_to_zombie()
    {
        if (autofirecs.endgame)
        {
            return;
        }

        Debug.Log("se convierte en zombie!");

        createmutantes createmutantes = FindObjectOfType(typeof(createmutantes)) as createmutantes;

        if (createmutantes)
        {
            int myindex = createmutantes.humanPersonControl.IndexOf(this);

            createmutantes.humanPersonControl.Remove(this);
            createmutantes.zombiesPersonControl.Add(this);

            createmutantes.humanstr.Remove(transform);
            createmutantes.zombiestr.Add(transform);
            createmutantes.human_warnings.RemoveAt(myindex);
            createmutantes.warnings_orientations.RemoveAt(myindex);
            createmutantes.warnings_orientations_w.RemoveAt(myindex);

            isobjetive = 1;

            autofirecs.add_zombie_panels_zombies();
            targetspeed = startspeed;
            enable_human_extremidades();
        }

        // The animator switches to zombie even when no createmutantes exists. isdead is cleared
        // because the bite state set it.
        anim.SetBool("iszombie", true);
        anim.SetTrigger("upandzombie");
        isdead = false;
    }

    /// <summary>
    /// With multiplier 0 no damage is added, and because ishuman is still true during the call,
    /// activaBody takes the ragdoll branch.
    /// </summary>
    void muere()
    {
        activaBody(100f, 0, Vector3.zero, centro, tr.position, 3);
        ishuman = false;
    }

    /// <summary>
    /// Records the attacker's position on autofirecs. It starts only with a target and when not
    /// already attacking, stops for 5 s, then clears "ataca". The attack sound plays only if the
    /// body is visible.
    /// </summary>
    public void action_attack()
    {
            autofirecs.lastzombiemordiendo_pos = tr.position;
            if (targetOfthePerson != null && !anim.GetBool("ataca"))
            {
                anim.SetBool("ataca", true);
                actualspeed = 0;
                if (!iswaittime)
                {
                    StartCoroutine(DelaySpeed(0, targetspeed, 5f));
                }

                if (additional_fx && audio_attack_zombies.Length > 0 && bodyrenderer.isVisible && DeadHunter.status_game == 2 && DeadHunter.effects_volumen > 0)
                {
                    additional_fx.PlayOneShot(audio_attack_zombies[Random.Range(0, audio_attack_zombies.Length)], 0.75f);
                }
                Invoke("continue_walk_after_attack", 5);
            }

    }


    /// <summary>
    /// DelaySpeed receives targetspeed before it zeroes that field, so the original speed is
    /// restored after action_dog_time. For a zombie with damage_objetive 100, the 15 damage applies
    /// only below 80, so the total stays under 95 and the bite alone never triggers the ragdoll.
    /// </summary>
    public void action_dog_on()
    {
            if (!dog_attacking)
            {
                StartCoroutine(DelaySpeed(0, targetspeed, DeadHunter.action_dog_time));
                actualspeed = 0;
                anim.SetInteger("typezombieaction", 1);
                anim.SetBool("ataca", true);
                Invoke("action_dog_off", DeadHunter.action_dog_time );

                if (damage < damage_objetive * 0.8f) activaBody(damage_objetive * 0.15f, 1f, transform.forward, pecho, pecho.position, 1);

                dog_attacking = true;
            }
    }

    public void action_dog_off()
    {
            anim.SetBool("ataca", false);
            dog_attacking = false;
    }

    void continue_walk_after_attack()
    {
        anim.SetBool("ataca", false);
    }

    /// <summary>
    /// The link copy and the findejuego check run before the freeze test, so linked characters keep
    /// following while frozen.
    /// </summary>
    void Update()
    {
        if(linkMovementBool)
        {
            tr.position = linkMovementTransform.position;
            if (linkRotationBool)
            {
                tr.rotation = linkMovementTransform.rotation;
            }
        }

        if(findejuego && actualspeed == 0)
        {
            isActive = false;
        }
        
        if (isfreezeAnimation)
        {
            return;
        }

        currentBaseState = anim.GetCurrentAnimatorStateInfo(0);
        nextBaseState = anim.GetNextAnimatorStateInfo(0);

        if (currentBaseState.nameHash == idleAlertaState && !ishumanlooking && ishuman)
        {
            ishumanlooking = true;
            changehumanlook();
        }

        // The agony and bite states each schedule convierteenzombie once, guarded by
        // ishumanatacado. The bite also marks the character dead so it stops moving.
        if (currentBaseState.nameHash == agonyState && !ishumanatacado)
        {
            ishumanatacado = true;
            Invoke("convierteenzombie", 0.2f);
        }
        if (person_actual_type == 1)
        {
            actualspeed = 0;
        }
        if (currentBaseState.nameHash == humanmordidoScreamState && !ishumanatacado)
        {
            ishumanatacado = true;
            isdead = true;
            Invoke("convierteenzombie", 0.75f);
        }

        // This is scheduled again on every frame spent in the state, but zombietype2 only changes
        // type 1 to 2, so repeats change nothing further.
        if (currentBaseState.nameHash == zombieinitialScreamState)
        {
            Invoke("zombietype2", 2f);
        }

        if (currentBaseState.nameHash == zombieMuerdeState || currentBaseState.nameHash == zombieAttackState)
        {
            if (!iszombieattacking)
            {
                iszombieattacking = true;
            }
        }

        if (targetOfthePerson == null)
        {
            targetspeed = 0;
        }

        // At 0.5 units per second, going from 0 to a targetspeed of 1 takes 2 s.
        if (isActive)
        {
            actualspeed = Mathf.MoveTowards(actualspeed, targetspeed, 0.5f * Time.deltaTime);
            anim.SetFloat("speed", actualspeed);
        }

        // When riding, the boat transform is what moves and turns; the character copies it
        // afterward.
        bool avoiding = false;
        Transform tmpTransform = tr;
        if (islinktobarco)
        {
            tmpTransform = barcotransf;
        }
        if (targetOfthePerson && !isdead)
        {
            // The goal keeps the mover's own y, so only horizontal direction comes from the
            // target.
            Vector3 nextposition = new Vector3(targetOfthePerson.position.x, tmpTransform.position.y, targetOfthePerson.position.z);

            if (waypoints_intermedios.Count > 0)
            {
                Vector3 diference = waypoints_intermedios[0].position - tmpTransform.position;
                float sqrdif = diference.sqrMagnitude;  
                sqrDistmax = sqrdif;
                // A waypoint counts as reached within about 0.71 units, the square root of 0.5;
                // the distance includes y. Its wait time, if positive, holds the character still
                // through DelaySpeed.
                if (sqrdif < 0.5f)
                {
                    waypoints_intermedios.RemoveAt(0);
                    if (islinktobarco)
                    {
                        avoiding = true;
                    }
                    if (waittimes[0] > 0)
                    {
                        StartCoroutine(DelaySpeed(0, targetspeed, waittimes[0]));
                    }
                    waittimes.RemoveAt(0);
                    spawnIDs.RemoveAt(0);
                    actual_spawnID = spawnIDs[0];
                }
            }
            else
            {
                Vector3 diference = targetOfthePerson.position - tmpTransform.position;
                float sqrdif = diference.sqrMagnitude;
                sqrDistmax = sqrdif;
                // The final target counts as reached within about 0.45 units. Clearing
                // targetOfthePerson stops movement on later frames.
                if (sqrdif < 0.2f)
                {
                    actual_spawnID = spawnIDs[spawnIDs.Count - 1];
                    targetOfthePerson = null;
                    targetspeed = 0;
                }
            }

            // While the head spawn ID is still the initial one, the distance measured from
            // initialpos replaces the one set above.
            if (initial_spawnID == spawnIDs[0])
            {
                Vector3 diference = initialpos.position - tmpTransform.position;
                float sqrdif = diference.sqrMagnitude;
                sqrDistmax = sqrdif;
            }


            if (waypoints_intermedios.Count > 0)
            {
                nextposition = new Vector3(waypoints_intermedios[0].position.x, tmpTransform.position.y, waypoints_intermedios[0].position.z);
            }

            if (sqrDistmax < 15)
            {
                activar_cam_muerte = true;
            }
            else
            {
                activar_cam_muerte = false;
            }

            // The goal height becomes the probed ground height, so MoveTowards also settles the
            // body vertically.
            nextposition = new Vector3(nextposition.x, posY, nextposition.z);

            // The step per frame is deltaTime × actualspeed × the slow-motion multiplier; at speed
            // 0 the character does not move.
            tmpTransform.position = Vector3.MoveTowards(tmpTransform.position, nextposition, Time.deltaTime * actualspeed * multiplier_speed_transform);

            if (Mathf.Abs(tmpTransform.position.y - posY) > 0.05f && !islinktobarco)
            {
                tmpTransform.position = Vector3.Lerp(tmpTransform.position, new Vector3(tmpTransform.position.x, nextposition.y, tmpTransform.position.z), Time.deltaTime * 1);
            }

            if (!islinktobarco)
            {
                Vector3 targetDir = nextposition - tmpTransform.position;
                Quaternion rot = Quaternion.LookRotation(targetDir);
                // The Lerp factor is actualspeed * 0.5 per frame and is not scaled by time. At
                // speed 2 it snaps, and at 0 the character does not turn.
                tmpTransform.rotation = Quaternion.Lerp(tmpTransform.rotation, rot, actualspeed * 0.5f);

            }
            else
            {
                // On a boat the orientation is set only on the first frame and each time a
                // waypoint is consumed.
                barcotransf.position = tmpTransform.position;
                if (!is_linkbarco_rotation)
                {
                    is_linkbarco_rotation = true;
                    tmpTransform.LookAt(nextposition);
                }
                if (avoiding)
                {
                    avoiding = false;
                    tmpTransform.LookAt(nextposition);
                }
            }
            tr.position = tmpTransform.position;
            tr.rotation = tmpTransform.rotation;
        }
        else
        {
            activar_cam_muerte = true;
            if (islinktobarco)
            {
                tr.position = barcotransf.position;
            }
        }

        // The bar only tracks position once it is below full, that is after the first hit.
        if (progressBar.Value < 1)
        {
            updateprogressbar();
        }
    }

    void zombietype2()
    {
        if (person_actual_type == 1)
        {
            person_actual_type = 2;
        }
    }

    void rayYaxis()
    {
        // The ray starts 1 unit above the feet and reaches 100 units down on onlyRaycast layers.
        // posY updates only when the hit is more than 0.15 below the origin, otherwise the old
        // value stays.
        Ray mmRay = new Ray(tr.position + Vector3.up, -Vector3.up);
        RaycastHit hit;
        hit = new RaycastHit();
        if (Physics.Raycast(mmRay, out hit, 100f, onlyRaycast))
        {
            Debug.DrawLine(mmRay.origin, hit.point, Color.red);
            if (hit.distance > 0.15f)
            {
                posY = hit.point.y;
            }
        }
    }

    /// <summary>
    /// Needs cameramain, which Start looks up only outside the editor modes.
    /// </summary>
    void updateprogressbar()
    {
        progressBar.transform.position = centro.position + new Vector3(0, 1f, 0f);
        progressBar.transform.LookAt(cameramain.transform);

    }

    void stoptoattack()
    {
        anim.SetBool("ataca", false);
    }


    /// <summary>
    /// Reports to autofirecs only while still human, then clears the human flags. Clearing
    /// ishumanlooking ends the changehumanlook chain.
    /// </summary>
    void convierteenzombie()
    {
        if (!sendtoautofire && ishuman)
        {
            autofirecs.humano_atacado();
            sendtoautofire = true;
        }

        ishumanatacado = true;
        ishumanlooking = false;
        ishuman = false;
        anim.SetBool("iszombie", true);
        anim.SetFloat("speed", 0);
        targetspeed = 0;
    }

    /// <summary>
    /// Rerolls typehumanaction from 0 to 3 while in the alert, looking or scared states. It
    /// reschedules itself every 2 to 4 s for as long as ishumanlooking stays true.
    /// </summary>
    void changehumanlook()
    {
        if (currentBaseState.nameHash == idleAlertaState || currentBaseState.nameHash == mirandoState || currentBaseState.nameHash == asustadoState)
        {
            anim.SetInteger("typehumanaction", Random.Range(0, 4));
        }
        if (ishumanlooking)
        {
            Invoke("changehumanlook", Random.Range(2f, 4f));
        }
    }

    void changespeed(float newspeed)
    {
        targetspeed = newspeed;
    }

    /// <summary>
    /// Only one delay runs at a time; a call made during another returns without touching speed.
    /// After the wait, finalspeed is restored only if the character is alive and below
    /// damage_objetive. The scream trigger is reset so a queued scream does not fire during the
    /// stop.
    /// </summary>
    IEnumerator DelaySpeed(float initialspeed, float finalspeed, float timetowait)
    {
        if (!delayingspeed)
        {
            anim.ResetTrigger("scream");

            delayingspeed = true;
            iswaittime = true;
            targetspeed = initialspeed;

            yield return new WaitForSeconds(timetowait);

            iswaittime = false;
            delayingspeed = false;
            if (!isdead && damage < damage_objetive)
            {
                targetspeed = finalspeed;
            }
        }
        else
        {
            yield return null;
        }
    }

    public void tellme(string mytext)
    {
    }

    public void changeSpeedAndAnimation(float newspeed, float speedanimation)
    {
        changespeed(newspeed);
    }

    /// <summary>
    /// The animator speed is saved before slow motion so deactivation can restore it. Movement uses
    /// the same factor through multiplier_speed_transform.
    /// </summary>
    public void updateSpeedAnimation(bool activate)
    {
        if (activate)
        {
            if (anim)
            {
                old_anim_speed_beforespankys = anim.speed;
                anim.speed = DeadHunter.SpeedSlowMotions;
            }

            multiplier_speed_transform = DeadHunter.SpeedSlowMotions;
        }
        else
        {
            if (anim)
            {
                anim.speed = old_anim_speed_beforespankys;
            }
            multiplier_speed_transform = 1;
        }
    }

    /// <summary>
    /// The freeze start is recorded only while the walk has not begun. Update then returns early
    /// after the link copy until unfreeze_animation runs.
    /// </summary>
    public void freeze_animation()
    {
        if (anim)
        {
            if(!start_to_walk_done)
            {
                timeStartFreezeAnimation = Time.time;
            }

            old_anim_speed = anim.speed;
            anim.speed = 0;
            isfreezeAnimation = true;
        }
    }

    /// <summary>
    /// Pending timers are cancelled and restarted with the remaining time. If the script started at
    /// 10 with start_to_up 2 and start_to_walk 3, a freeze at 11 reschedules starttowalk after 5 −
    /// 1 = 4 s. If a timer fired during the freeze, its recorded time minus the freeze start is
    /// used instead.
    /// </summary>
    public void unfreeze_animation()
    {
        if (anim)
        {
            if (!start_to_walk_done)
            {
                CancelInvoke("starttowalk");

                if (timeStarttowalkWhenFreeze != 0)
                {
                    Invoke("starttowalk", timeStarttowalkWhenFreeze - timeStartFreezeAnimation);
                }
                else
                {
                    Invoke("starttowalk", (start_to_up + start_to_walk) - (timeStartFreezeAnimation - timeStartScript));
                }
            }

            if (!start_to_up_done)
            {
                CancelInvoke("upzombie_action");
                if (timeStarttoUpWhenFreeze != 0)
                {
                    Invoke("upzombie_action", timeStarttoUpWhenFreeze - timeStartFreezeAnimation);
                }
                else
                {
                    Invoke("upzombie_action", start_to_up - (timeStartFreezeAnimation - timeStartScript));
                }
            }

            anim.speed = old_anim_speed;
            isfreezeAnimation = false;
        }
    }

    /// <summary>
    /// Puts each child Rigidbody to sleep and makes it kinematic to freeze the ragdoll, then
    /// schedules destruction after DeadHunter.time_to_destroy_zombies_fired.
    /// </summary>
    void desactivaBody()
    {
        Rigidbody[] bodyparts = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody chil in bodyparts)
        {
            chil.transform.rigidbody.Sleep();
            chil.transform.rigidbody.isKinematic = true;
        }
        Invoke("hidemutante", DeadHunter.time_to_destroy_zombies_fired);
    }

    void hidemutante()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Any call on a human skips straight to the ragdoll branch. For a zombie with damage 60, a hit
    /// of 30 × 1 makes 90, still under 100: the bar shows 0.1 and, being past 50%, targetspeed
    /// drops by 0.1 if it is at least 0.2.
    /// </summary>
    public void activaBody(float damageShoot, float multiplier, Vector3 fuerza, Transform objeto, Vector3 punto, int zonebody = 1)
    {
        // The first hit with zonebody 1 also detaches the hat and gives it physics, pushed by 15 ×
        // fuerza at the hit point.
        if (zonebody == 1 && !sombrerofuera && sombrero)
        {
            Debug.Log("disparo en el sombrero!!");
            sombrero.transform.parent = null;
            sombrero.gameObject.AddComponent("BoxCollider");
            sombrero.gameObject.AddComponent("Rigidbody");
            sombrero.rigidbody.AddForceAtPosition(15 * fuerza, punto, ForceMode.Impulse);
            sombrerofuera = true;
        }
        float damagetmp = multiplier * damageShoot + damage;
        if (damagetmp < damage_objetive && !ishuman)
        {

            damage += multiplier * damageShoot;
            updateprogressbar();
            progressBar.gameObject.SetActive(true);
            progressBar.Value = 1 - Mathf.Min(1, (damage / damage_objetive));
            if (damage > 0.5f * damage_objetive && targetspeed >= 0.2f)
            {
                targetspeed -= 0.1f;
            }

            // Zones 1 and 3, or any hit past 25% damage, also pause an active character for 1.9 s;
            // other hits only play the reaction.
            if (zonebody == 1 || zonebody == 3 || damage > 0.25f * damage_objetive)
            {
                anim.SetTrigger("zombiehit");
                if (isActive)
                {
                    StartCoroutine(DelaySpeed(0, targetspeed, 1.9f));
                }
            }
            else
            {
                anim.SetTrigger("zombiehit");
            }

            if (additional_fx && audio_injures_zombies.Length > 0 && bodyrenderer.isVisible && DeadHunter.status_game == 2 && DeadHunter.effects_volumen > 0)
            {
                additional_fx.PlayOneShot(audio_injures_zombies[Random.Range(0, audio_injures_zombies.Length)], 0.5f);
            }
        }
        else if (!isRigidbodyActivated)
        {
            // Clearing the link stops Update from pinning the body in place while physics moves
            // it.
            linkMovementBool = false;
            progressBar.Value = 0;
            if (ishuman)
            {
                enable_human_extremidades();
            }
            isRigidbodyActivated = true;
            // Rigidbodies are added parent-first so each joint's connectedBody already exists when
            // it is assigned.
            centro.gameObject.AddComponent("Rigidbody");
            cadera1.gameObject.AddComponent("Rigidbody");
            CharacterJoint cj1 = (CharacterJoint)cadera1.gameObject.AddComponent("CharacterJoint");
            cj1.connectedBody = centro.rigidbody;
            cadera2.gameObject.AddComponent("Rigidbody");
            CharacterJoint cj2 = (CharacterJoint)cadera2.gameObject.AddComponent("CharacterJoint");
            cj2.connectedBody = centro.rigidbody;
            pierna1.gameObject.AddComponent("Rigidbody");
            CharacterJoint cj3 = (CharacterJoint)pierna1.gameObject.AddComponent("CharacterJoint");
            cj3.connectedBody = cadera1.rigidbody;
            pierna2.gameObject.AddComponent("Rigidbody");
            CharacterJoint cj4 = (CharacterJoint)pierna2.gameObject.AddComponent("CharacterJoint");
            cj4.connectedBody = cadera2.rigidbody;
            pecho.gameObject.AddComponent("Rigidbody");
            CharacterJoint cj5 = (CharacterJoint)pecho.gameObject.AddComponent("CharacterJoint");
            cj5.connectedBody = centro.rigidbody;
            cuello.gameObject.AddComponent("Rigidbody");
            CharacterJoint cj6 = (CharacterJoint)cuello.gameObject.AddComponent("CharacterJoint");
            cj6.connectedBody = pecho.rigidbody;
            hombro1.gameObject.AddComponent("Rigidbody");
            CharacterJoint cj7 = (CharacterJoint)hombro1.gameObject.AddComponent("CharacterJoint");
            cj7.connectedBody = pecho.rigidbody;
            hombro2.gameObject.AddComponent("Rigidbody");
            CharacterJoint cj8 = (CharacterJoint)hombro2.gameObject.AddComponent("CharacterJoint");
            cj8.connectedBody = pecho.rigidbody;
            brazo1.gameObject.AddComponent("Rigidbody");
            CharacterJoint cj9 = (CharacterJoint)brazo1.gameObject.AddComponent("CharacterJoint");
            cj9.connectedBody = hombro1.rigidbody;
            brazo2.gameObject.AddComponent("Rigidbody");
            CharacterJoint cj10 = (CharacterJoint)brazo2.gameObject.AddComponent("CharacterJoint");
            cj10.connectedBody = hombro2.rigidbody;
            // The impulse of 35 × fuerza goes to the hit bone only if it has a Rigidbody, which
            // holds for any of the limb transforms above.
            Rigidbody bodyRigidbody = objeto.GetComponent<Rigidbody>();

            if (bodyRigidbody)
            {
                bodyRigidbody.AddForceAtPosition(35 * fuerza, punto, ForceMode.Impulse);
            }

            progressBar.gameObject.SetActive(false);
            // Disabling the animator hands the bones to physics, and isdead stops Update's
            // movement. The bodies are frozen after 4 s.
            anim.enabled = false;
            isdead = true;
            Invoke("desactivaBody", 4);

            if (additional_fx && audio_dead_zombies.Length > 0 && bodyrenderer.isVisible && !ishuman && DeadHunter.effects_volumen > 0)
            {
                additional_fx.PlayOneShot(audio_dead_zombies[Random.Range(0, audio_dead_zombies.Length)], 0.75f);
            }
        }
    }
}
