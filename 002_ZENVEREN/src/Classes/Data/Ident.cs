/*
 * Holds an identifier record as plain get/set properties (an integer Id, a Code string, an
 * IdentType and an integer CardId), plus a list type for groups of these records.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using ZENVEREN.Classes.Manager;

namespace ZENVEREN.Classes.Data
{
    public class IdentCollection : List<Ident>
    {
        public IdentCollection() { }
    }

    public class Ident
    {
        private Int32 id;
        private String code;
        private IdentType type;
        private Int32 cardId;

        public Int32 Id { get { return id; } set { id = value; } }
        public String Code { get { return code; } set { code = value; } }
        public IdentType Type { get { return type; } set { type = value; } }
        public Int32 CardId { get { return cardId; } set { cardId = value; } }
    }
}
