using System.Xml.Serialization;
using Welletec.Plm.AppServer.WebApi;
using Welletec.Plm.AppServer.BusinessObject;

namespace Welletec.Plm.AppServer.WorkFlow
{
    /// <summary>
    /// Стратегии обработки последовательности Route
    /// </summary>
    internal enum SeqTypeCode
    {
        /// <summary>
        /// Unknown is -1, so Simple starts at 0 and the rest follow implicitly.
        /// </summary>
        Unknown = -1,
        Simple,
        Return,
        Yes,
        No,
        TimeLimit
    }

    internal enum StageStatesCodes
    {
        None = 0,           //Покоится
        /// <summary>
        /// Owner has implicit value 1; the rest continue from it, so do not insert members in the
        /// middle.
        /// </summary>
        Owner,
        Consider,           //Рассмотрено
        Examined,           //Исследовано
        Coordinated,        //Согласовано
        Answer,             //Возможно
        Refused,            //Отказано
        PostPoned,          //Отложенное Принято
        RefusedAndFrozen,   //Отказано и Заморожено
        Wait,               //Ждать решения других исполнителей
        AnswerAndFrozen     //Возможно и Заморожено
    }

    //Состояние бизнес процессов
    internal enum BProcStates
    {
        New,
        Active,
        Frozen,
        /// <summary>
        /// An alias sharing Frozen's value, so the two cannot be told apart at run time and Finish
        /// is 3.
        /// </summary>
        FrozenAndChangeFlow = Frozen,
        Finish
    }

    internal enum ItemType
    {
        /// <summary>
        /// Value 3 is skipped; Condition is set to 4 explicitly.
        /// </summary>
        Operation = 0,
        Stage,
        SubFlow,
        Condition = 4,
        AutoOperation = 5,
        AutoOperationWait = 6,
        MultiTask = 7
    }
}
