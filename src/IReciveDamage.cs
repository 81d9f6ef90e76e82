public interface IReciveDamage  {
	/// <summary>
	/// The amount of damage; PoliceAI always sends 1.
	/// </summary>
	void reciveDamage (int damage);
}
