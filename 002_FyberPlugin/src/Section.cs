//
// Section.cs
//
using UnityEngine;

/// <summary>
/// Base for screens shown by section type. The virtual hooks below are empty here, so overrides
/// need not call base.
/// </summary>
public class Section : FContainer
{
	public SectionType sectionType;

	//----------------------------------------------------------
	public Section (SectionType sectionType)
	{
		this.sectionType = sectionType;
	}

	//----------------------------------------------------------
	public virtual void UpdateWithData (object sectionData)
	{
	}

	//----------------------------------------------------------
	public virtual void Start()
	{
	}

	public virtual void PrepareToClose()
	{
	}

	//----------------------------------------------------------
	public virtual void Destroy ()
	{
	}
}
