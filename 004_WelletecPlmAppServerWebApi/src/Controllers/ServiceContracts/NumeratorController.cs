using Welletec.Plm.AppServer.WebApi.DTO.Numerator; 

using Asp.Versioning;
using  Microsoft.AspNetCore.Mvc; 

using Welletec.Plm.AppServer.WebApi.Extensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

/// <summary>
/// Thin HTTP layer over INumeratorContract; parameters are passed on without range checks, so rules
/// about step, bounds and cycling are enforced, if anywhere, by the contract.
/// </summary>
[Route("api/[controller]")]
[ApiController]
[ApiVersion("1.0")]
public class NumeratorController : ApiController
{
    private readonly Welletec.Plm.AppServer.Contracts.INumeratorContract _numeratorSystem;

    public NumeratorController(Welletec.Plm.AppServer.Contracts.INumeratorContract numeratorSystem)
    {
        _numeratorSystem = numeratorSystem; 
    }

    /// <summary>
    /// Получить данные о последовательности по имени
    /// </summary>
    /// <param name="name">Имя последовательности (нумератора)</param>
    /// <returns></returns>
    [HttpGet("get-sequences-by-name")]
    public IEnumerable<GetSequencesByNameOutputDto> GetSequencesByName(string name)
    { 
        // A name may match several sequences, so the result is a list and may be empty.
        return _numeratorSystem.GetSequencesByName(name).ReadToEnumerable<GetSequencesByNameOutputDto>();
    }

    /// <summary>
    /// Создать нумератор
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns>Id созданного нумератора</returns>
    [HttpPost("create-numerator")]
    public int CreateNumerator([FromBody] CreateNumeratorInputDto objectParams)
    { 
        // Step, MinValue, MaxValue and IsCycled are not cross-checked here, so a minimum above the
        // maximum reaches the contract unchanged.
        return _numeratorSystem.CreateNumerator(objectParams.Name,
            objectParams.Patterns,
            objectParams.Step,
            objectParams.MinValue,
            objectParams.MaxValue,
            objectParams.IsCycled
            );
    } 
    
    /// <summary>
    /// Обновить нумератор
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("update-numerator")]
    public ActionResult UpdateNumerator([FromBody] UpdateNumeratorInputDto objectParams)
    {
        // Every field is sent on update, so a client leaving a field out of the body passes its
        // default value rather than keeping the stored one.
        _numeratorSystem.UpdateNumerator(objectParams.Id,
            objectParams.Name,
            objectParams.Patterns,
            objectParams.Step,
            objectParams.MinValue,
            objectParams.MaxValue,
            objectParams.IsCycled
            );
        return Ok();
    }

    /// <summary>
    /// Получить следующее значение нумератора
    /// </summary>
    /// <param name="id">Id нумератора (последовательности)</param>
    /// <returns></returns>
    [HttpGet("get-next-numerator-value")]
    public int GetNextNumeratorValue(int id)
    {
        // This is a GET, yet each call asks the contract for the next value, so repeating or
        // retrying the request can use up numbers.
        return _numeratorSystem.GetNextNumeratorValue(id);
    }

    /// <summary>
    /// Сбросить нумератор (только не циклические)
    /// </summary>
    /// <param name="objectParams"></param>
    /// <returns></returns>
    [HttpPost("reset-numerator")]
    public ActionResult ResetNumerator([FromBody] ResetNumeratorInputDto objectParams)
    {
        // The restriction to non-cycled numerators stated in the summary is not checked in this
        // action.
        _numeratorSystem.ResetNumerator(objectParams.Id);
        return Ok();
    }

    /// <summary>
    /// Получить информацию о нумераторе
    /// </summary>
    /// <param name="id"></param>
    /// <remarks>
    /// Атрибуты таблицы результата:
    /// "Class, System.Int32;ID, System.Int32;NAME, System.String;PATTERNS, System.String;CURRENT_VAL, System.Int32;MIN_VALUE, System.Int32;MAX_VALUE, System.Int32;IS_CYCLED, System.Boolean;STEP, System.Int32"
    /// </remarks>
    /// <returns></returns>
    [HttpGet("get-info-about-numerator")]
    public IEnumerable<GetInfoAboutNumeratorOutputDto> GetInfoAboutNumerator(int id)
    {
        // Result rows map onto the DTO by the column names listed in the remarks, so renaming a
        // column on one side breaks the mapping.
        return _numeratorSystem.GetInfoAboutNumerator(id).ReadToEnumerable<GetInfoAboutNumeratorOutputDto>();
    }
}
