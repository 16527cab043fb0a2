using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// This is a script used on stationary interactables that the player and/or golem
/// can interact with to trigger events.
/// </summary>
public class StaticInteractable : ThingsGolemCaresAbout
{
	Item depositingItem;

	public bool test; 
	/// <summary>
	/// A test variable for testing the functions in the editor without 
	/// pressing a button. After each test, the variables need to be reverted back
	/// to normal default.
	/// </summary>
	public Item testDeposit;
	/// <summary>
	/// An event that is called when this is interacted with
	/// </summary>
	public UnityEvent onInteract;

	AudioSource aud;
	public AudioClip interactSound;
	float audioBounce;

	float depositAnimTimer = 0;

	void Start()
	{
		aud = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update()
	{
		if (test)
		{
			test = false;
			if (testDeposit != null)
			{
				DepositItem(testDeposit);
				testDeposit = null;
			}
		}

		audioBounce -= Time.deltaTime;

		if(depositAnimTimer > 0)
		{
			animateItemDeposit();
		}
	}

	/// <summary>
	/// Interacts with this object, causing the events to fire.
	/// </summary>
	public void Interact()
	{
		onInteract.Invoke();
		// audioBounce stops the sound from overlapping itself. It is reset to the clip length and
		// counts down every frame, while the event above still fires on every call.
		if (audioBounce <= 0)
		{
			aud.pitch = Random.Range(.9f, 1.1f);
			aud.PlayOneShot(interactSound);
			audioBounce = interactSound.length;
		}
	}

	/// <summary>
	/// This method is to be used primarily for deposit trashcans.
	/// This discourages hoarding and gives some extra gold in the shop for new gear.
	/// </summary>
	/// <param name="item">The item to dispose of</param>
	public void DepositItem(Item item)
	{
		// Both checks use List.Contains, so a descriptor only matches when it is exactly equal to
		// the string, never as a substring. A pink item is never counted as rubbish, because the
		// branches are exclusive.
		if (description.Contains("pink") && item.description.Contains("gold"))
		{
			GSTRPG_UI_Main._instance.coinsSaved += 1;
		}else if(description.Contains("can") && item.description.Contains("rotten"))
		{
			GSTRPG_UI_Main._instance.garbageCollected += 1;
		}

		// A second deposit made during an animation destroys the earlier item at once, so only one
		// item is ever animating.
		if (depositingItem != null)
		{
			disposeItem(depositingItem);
		}
		depositingItem = item;
		depositAnimTimer = 1.5f;
		// This must stay in step with the Lerp end point in animateItemDeposit, or the item will
		// jump on the next frame.
		depositingItem.transform.position = transform.position + transform.up;
		if (audioBounce <= 0)
		{
			aud.pitch = Random.Range(.9f, 1.1f);
			aud.PlayOneShot(interactSound);
			audioBounce = interactSound.length;
		}
	}

	private void animateItemDeposit()
	{
		depositAnimTimer -= Time.deltaTime;

		// The timer counts down from 1.5, and Lerp clamps t to the 0..1 range, so the item holds
		// one unit above the bin for half a second and then sinks to the bin's origin over the
		// final second.
		depositingItem.transform.position = Vector3.Lerp(transform.position, transform.position + transform.up, depositAnimTimer);

		if(depositAnimTimer <= 0)
		{
			// When the timer runs out, the item is destroyed, but depositingItem keeps its
			// reference, which no longer points to a live object.
			disposeItem(depositingItem);
		}
	}

	private void disposeItem(Item item)
	{
		Destroy(item.gameObject);
	}
}
