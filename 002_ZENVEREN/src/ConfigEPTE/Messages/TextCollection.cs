using System.Collections.Generic;

namespace ZENVEREN.ConfigEPTE.Messages
{
    /// <summary>
    /// Kolekcia textov spravy
    /// </summary>
    public class TextCollection : List<MessageText>
    {
    }
}
