using UnityEngine;

/// <summary>
/// An enemy that Tobor can find and fight.
/// </summary>
public class EnemyDood : ThingsGolemCaresAbout
{
	public int health = 10;

	/// <summary>
	/// Takes damage, and destroys the enemy once no health is left.
	/// </summary>
	/// <param name="damage">How much health is lost</param>
	public void TakeDamage(int damage)
	{
		health -= damage;
		if (health <= 0)
		{
			Destroy(gameObject);
		}
	}
}
