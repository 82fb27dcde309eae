using System;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Tato trieda reprezentuje atribut, ktory hovori ze property sa nema porovnavat s DefaultValueAttribute
    /// </summary>
    public class IgnoreDefaultValueAttribute : Attribute
    {
	    /// <summary>
	    /// Defaults to false, so the parameterless constructor does not cause the default value to
	    /// be ignored.
	    /// </summary>
	    private bool ignoreDefaultValue;

	    public IgnoreDefaultValueAttribute() {}

	    public IgnoreDefaultValueAttribute (bool ignoreDefaultValue)
	    {
		    // Only true causes the property to be left out of default value comparison; false
		    // keeps it in.
		    IgnoreDefaultValue = ignoreDefaultValue;
	    }

	    public bool IgnoreDefaultValue
	    {
		    get { return ignoreDefaultValue; }
		    set { ignoreDefaultValue = value; }
	    }
    }
}
