/*
 * Base for one named block of saved data. With the empty defaults, a block that does not override
 * them loads nothing and writes null under its slug.
 */
using System.Collections.Generic;

public class ManageableData
{
	public string slug;

	public ManageableData (string slug)
	{
		this.slug = slug;
	}
	
	public virtual void InitDefault() {

	}
	
	public virtual void InitWithJSON (Dictionary<string, object> dict) {

	}

	public virtual Dictionary<string, object> GetJSON() {
		return null;
	}
}
