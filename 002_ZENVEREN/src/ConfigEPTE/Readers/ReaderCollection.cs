/*
 * A list of readers that adds no members to List<IReader>.
 */
using System.Collections.Generic;

namespace ZENVEREN.ConfigEPTE.Readers {
    public class ReaderCollection : List<IReader> {
    }
}
