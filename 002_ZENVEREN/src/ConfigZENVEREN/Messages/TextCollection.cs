using System.Collections.Generic;

namespace ZENVEREN.ConfigZENVEREN.Messages
{
    /// <summary>
    /// Kolekcia textov spravy
    /// </summary>
    public class TextCollection : List<MessageText>
    {
    }
}
