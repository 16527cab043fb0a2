using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Controls Tobor, the programmable golem.
/// * Takes the scroll from the player's hands
/// * Has a hitbox for attacking
/// * Has a programmable golem that exists and does things with commands in
///   the scripting language!
/// </summary>
public class ToborControler : MonoBehaviour
{
	[Header("Sounds")]
	AudioSource aud;
	public AudioClip attackSwing, spitOutPaper, readInPaper, pickUpItem;
	float nomTimer = -1f;

	// The requisite bits and bobbles Tobor is able to hold.
	public static ToborControler _instance;
	public bool awoken;
	public string scriptName = "golem.py";

	public Item heldItem;
	public Transform itemHoldSpot;
	public bool handsFull;
	public Transform scrollMouthSpot;
	public GameObject currentScroll;

	NavMeshAgent navAgent;

	public int attackDamage = 3;
	/// <summary>
	/// Time between attacks
	/// </summary>
	public float attackTime = 1f;
	float attackCooldown = 0f;

	[TextArea(10,15)]
	public string script;
	public bool ReloadScript;
	public bool loadGolemBrainFromStreamingAssets;

	public Golem golem;

	public TextMesh tm;
	//This is the ERROR MESSAGE CROAKER MEGA BLASTER
	public void GolemSpeak(string message){
		tm.text = message;
	}

	private void Awake(){
		// The static instance is set in Awake so other scripts can reach it before any Start runs.
		_instance = this;
		awoken = false;
	}

	// Use this for initialization
	void Start() {
		navAgent = GetComponent<NavMeshAgent>();
		aud = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update() {
		if (ReloadScript)
		{
			ReloadScript = false;
			RebootScripts();
		}
		if (awoken) frameScript();
		attackCooldown -= Time.deltaTime;
		// nomTimer starts at -1, so the eating animation only runs after FeedScroll has set it.
		if (nomTimer >= 0) eatScrollAnim();
	}

	/// <summary>
	/// Picks up.
	/// </summary>
	/// <param name="item">Item.</param>
	public void PickUp(Item item) {
		if (heldItem != null) {
			PutDown();
		}

        // The check uses the distance to the item's own transform, so the golem has to path to
        // within 0.3 units first. Otherwise the call only drops whatever it is holding.
        if (Vector3.Distance(transform.position, item.transform.position)<0.3f){
			heldItem = item.GetComponentInParent<Item>();
			heldItem.transform.SetParent(itemHoldSpot);
			heldItem.transform.localPosition = Vector3.zero;
			// Colliders are turned off while the item is held so it cannot collide with the golem,
			// and PutDown turns them back on.
			foreach (Collider c in heldItem.GetComponentsInChildren<Collider>()) {
				c.enabled = false;
			}
			handsFull = true;
			aud.pitch = Random.Range(.9f, 1.1f);
			if (item.pickUpSound != null)
			{
				aud.PlayOneShot(item.pickUpSound);
			}
			else
			{
				aud.PlayOneShot(pickUpItem);
			}
		}
	}

	/// <summary>
	/// Puts down.
	/// </summary>
	public void PutDown() {
		Debug.Log("Put down!");
		if (heldItem != null) {
			heldItem.transform.SetParent(null);
			heldItem.transform.position = transform.position + transform.forward;
			foreach (Collider c in heldItem.GetComponentsInChildren<Collider>()) {
				c.enabled = true;
			}
			heldItem = null;
			handsFull = false;
		}
	}

	/// <summary>
	/// Move using the specified movement.
	/// </summary>
	/// <param name="movement">Movement.</param>
	private void Move(Vector2 movement) {
		transform.Translate(new Vector3(movement.x,0,movement.y));
	}

    /// <summary>
    /// Moves Tobor Tobory (Uses the NavMesh) to a position.
    /// </summary>
    /// <param name="pos">Position.</param>
    public void GoToPosition(Vector3 pos) {
		navAgent.isStopped = false;
		navAgent.SetDestination(pos);
	}

    /// <summary>
    /// Moves Tobor Tobory(Uses the NavMesh) to an item.
    /// </summary>
    /// <param name="it">It.</param>
    public void GoToItem(ThingsGolemCaresAbout it) {
		navAgent.isStopped = false;
		navAgent.SetDestination(it.transform.position);
	}

    /// <summary>
    /// Stops Tobory (Have I made this joke?).
    /// </summary>
    public void Halt() {
		navAgent.isStopped = true;
	}

	/// <summary>
	/// Compiles and runs the IronPython script.
	/// </summary>
	private void RebootScripts(){
		try{
			Debug.Log(script);
			testScript.localEngine.Execute(script,testScript.scope);
			startPersonalScript();
		}catch(System.Exception ex){
			// A failure to compile shuts the golem down, which stops movement and spits the scroll
			// back out.
			ShutDown();
			Debug.LogAssertion(ex.StackTrace);
		}
	}

	// This just kind of sets up the thingamajig for Tobor the Golem.
	private void startPersonalScript(){
		golem = new Golem(this);
		// This binds the Python name g, which frameScript calls every frame, to the golem wrapper
		// of this controller.
		try{
			testScript.localEngine.Execute("g = golem(CLMfYTvArW._instance.golem)",testScript.scope);
		}catch(System.Exception ex)
		{
			ShutDown();
			Debug.LogAssertion(ex.StackTrace);
		}
	}

	private void frameScript(){
		try{
			testScript.localEngine.Execute("g.Frame()",testScript.scope);
		}catch(System.Exception ex){
			Debug.LogAssertion(ex.StackTrace);
		}
	}
    /// <summary>
    /// Looks around.
    /// Returns a list of "Things that Tobor cares about", or more specific, a list of wrappers of objects in the scene.
    /// </summary>
    /// <returns>The around.</returns>
    public List<ThingsGolemCaresAbout> LookAround(){
		ThingsGolemCaresAbout[] thingsFound = FindObjectsOfType<ThingsGolemCaresAbout>();
		List<ThingsGolemCaresAbout> examined = new List<ThingsGolemCaresAbout>();
		for(int i = 0; i < thingsFound.Length; i ++)
		{
			// Only objects within 7.5 units are returned, and the search scans every instance in
			// the scene on each call.
			if(Vector3.Distance(transform.position,thingsFound[i].transform.position)<7.5f)
			{
				examined.Add(thingsFound[i]);
			}
		}
		return examined;
	}

	public void Attack(){
		//if ATTACK COOLDOWN ON THEN FUCK OFF
		if (attackCooldown > 0)	return;
		aud.PlayOneShot(attackSwing);
		// The hit sphere has a 0.25 radius and sits one unit in front of the golem. The cooldown
		// is set even when nothing is hit.
		Collider[] cols = Physics.OverlapSphere(transform.position + transform.forward,.25f);
		foreach(Collider c in cols)
		{
			EnemyDood enemy = c.GetComponentInParent<EnemyDood>();
			if(enemy)
			{
				enemy.TakeDamage(attackDamage);
			}
		}
		attackCooldown = attackTime;
	}

	/// <summary>
	/// Halts the Golem and drops the Scroll of Power
	/// </summary>
	public void ShutDown(){
		navAgent.isStopped = true;
		awoken = false;
		if(currentScroll != null)
		{
			currentScroll.transform.SetParent(null);
			currentScroll.transform.position = transform.position + transform.forward;
			foreach (Collider c in currentScroll.GetComponentsInChildren<Collider>())
			{
				c.enabled = true;
			}
			currentScroll = null;
			aud.PlayOneShot(spitOutPaper);
		}
	}

	/// <summary>
	/// Reloads the script and initiates the Golem!
	/// </summary>
	public void StartUp()
	{
		navAgent.enabled = true;
		navAgent.isStopped = false;
		navAgent.destination = transform.position;
		// Awoken is set before the script runs, so a script that fails and shuts the golem down
		// leaves him asleep.
		awoken = true;
		if (currentScroll != null) {
			script = currentScroll.GetComponent<ReadableThing>().script;
			// The engine is restarted before the script runs, so definitions from the previous
			// scroll do not carry over.
			testScript._instance.restartScriptEngine();
			RebootScripts();
		}
		else
		{
			// With no scroll, awoken is still set to true, so frameScript keeps calling g.Frame
			// every frame.
			script = "";
		}
	}

	/// <summary>
	/// eats a scroll
	/// </summary>
	/// <param name="rt">the scroll/rt to be eaten</param>
	public void FeedScroll(ReadableThing rt){
		if(currentScroll == null)
		{
			currentScroll = rt.gameObject;
			currentScroll.transform.SetParent(scrollMouthSpot);
			currentScroll.transform.localRotation = Quaternion.identity;
			nomTimer = 1.5f;
			foreach (Collider c in currentScroll.GetComponentsInChildren<Collider>())
			{
				c.enabled = false;
			}
			aud.PlayOneShot(readInPaper);
		}
	}

	private void eatScrollAnim()
	{
		nomTimer -= Time.deltaTime;

		// The scroll slides from half a unit in front of the mouth back into it. Lerp clamps t, so
		// for the first half second of the 1.5 second timer the scroll stays at the outer point.
		currentScroll.transform.position = Vector3.Lerp(scrollMouthSpot.transform.position, scrollMouthSpot.transform.position + (scrollMouthSpot.transform.forward*.5f), nomTimer);
		if (nomTimer <= 0)
		{
			// StartUp runs once, because nomTimer drops to zero or below on this frame and Update
			// only animates while it is at zero or above. StartUp then reads the script from the
			// eaten scroll.
			StartUp();
		}
	}
}
