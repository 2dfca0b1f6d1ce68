/*
 * Keeps the parameterised INSERT, UPDATE and DELETE texts for the PAYMENT table, which
 * PaymentLib.SetPayment puts on its data adapters and binds with matching @ parameters. The
 * placeholders follow the same order as the parameters PaymentLib adds, which matters for the
 * positional OLE DB binding used for Access.
 */
namespace SolvoRio.RENLEDEX.DutyUpload
{
    public class PaymentDBSQLCommand
    {
        public static string InsertCommand="INSERT INTO PAYMENT " +
            " (EFT_NO, DATE, AMOUNT, BANK, ACT_DATE, ACT_TIME, RECEIVER, " +
            " FROM_TO, CTRL_CODE, SEND_CTRL, STATUS, SEND_DATE, SEND_TIME, S_USERNAME, " +
            " CTRL_TYPE, REC_TYPE, SIGN_CTRL, F_AGENT, SENDING)" +
            " VALUES (@EFT_NO, @DATE, @AMOUNT, @BANK, @ACT_DATE, @ACT_TIME, @RECEIVER, " +
            " @FROM_TO, @CTRL_CODE, @SEND_CTRL, @STATUS, @SEND_DATE, @SEND_TIME, @S_USERNAME, " +
            " @CTRL_TYPE, @REC_TYPE, @SIGN_CTRL, @F_AGENT, @SENDING)";

        public static string UpdateCommand="UPDATE PAYMENT SET " +
            " EFT_NO = @EFT_NO, DATE = @DATE, AMOUNT = @AMOUNT, BANK = @BANK, ACT_DATE = @ACT_DATE, ACT_TIME = @ACT_TIME, RECEIVER = @RECEIVER, " +
            " FROM_TO = @FROM_TO, CTRL_CODE = @CTRL_CODE, SEND_CTRL = @SEND_CTRL, STATUS = @STATUS, SEND_DATE = @SEND_DATE, SEND_TIME = @SEND_TIME, " +
            " S_USERNAME = @S_USERNAME, CTRL_TYPE = @CTRL_TYPE, REC_TYPE = @REC_TYPE, SIGN_CTRL = @SIGN_CTRL, F_AGENT = @F_AGENT, " +
            " SENDING = @SENDING WHERE (EFT_NO = @OriginalEFT_NO)";

        public static string DeleteCommand = "DELETE FROM PAYMENT " +
            " WHERE (EFT_NO = @OriginalEFT_NO)";

        public PaymentDBSQLCommand()
        {
        }
    }
}
