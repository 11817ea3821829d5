/*
 * Stage state codes from None to AnswerAndFrozen, numbered contiguously 0 through 10.
 */
namespace Welletec.Plm.AppServer.WorkFlow
{
    enum StageStatesCodes
    {
        None = 0,
        Owner = 1,
        Consider = 2,
        Examined = 3,
        Coordinated = 4,
        Answer = 5,
        Refused = 6,
        PostPoned = 7,
        RefusedAndFrozen = 8,
        Wait = 9,
        AnswerAndFrozen = 10
    }
}
