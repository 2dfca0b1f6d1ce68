/*
 * Names of the response tables, shared through mutable static fields: the shared RESPONSE table,
 * the per-type RESPONSEK tables and the RESHDRK header tables.
 */
namespace SolvoRio.RENLEDEX.DutyUpload
{
    public class Response
    {
        public static string TableName = "RESPONSE";
        public static string TableName1 = "RESPONSEK1";
        public static string TableName2 = "RESPONSEK2";
        public static string TableName3 = "RESPONSEK9";

        public static string DBFName1 = "RESHDRK1";
        public static string DBFName2 = "RESHDRK2";
        public static string DBFName3 = "RESHDRK9";
    }
}
