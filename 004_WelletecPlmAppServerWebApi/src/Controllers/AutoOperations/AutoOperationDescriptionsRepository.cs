/*
 * Reads auto-operation and condition descriptions through IAutoOperationContract, turns each
 * result set into DTOs and fills in their parsed variables and type. The listing methods pass a
 * mode to GetAutoOperationList as an integer. The filtered listing also loads typical processes
 * for each item and applies an expression built by IFilterExpressionBuilder in memory. Lookup by
 * id merges both lists from GetAll, while lookup by name queries the single list chosen by the
 * requested type, and missing items come back as Result failures.
 */
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Mappers;
using Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations.Models;
using Welletec.Plm.AppServer.WebApi.DTO.AutoOperations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.WebApi.Controllers.RouteItems;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AutoOperations;

public class AutoOperationDescriptionsRepository
{
    private readonly IAutoOperationContract _autoOperationContract;
    private readonly IFilterExpressionBuilder _filterExpressionBuilder;

    public AutoOperationDescriptionsRepository(IAutoOperationContract autoOperationContract, IFilterExpressionBuilder filterExpressionBuilder)
    {
        _autoOperationContract = autoOperationContract;
        _filterExpressionBuilder = filterExpressionBuilder;
    }

    /// <summary>
    /// The mode is cast to int for the contract call and also decides Type. The switch has arms
    /// only for Condition and AutoOperation, so any other mode throws SwitchExpressionException
    /// when ToList enumerates the sequence.
    /// </summary>
    public IReadOnlyList<GetAutoOperationListOutputDto> GetDescriptions(GetAutoOperationListModes mode) =>
        _autoOperationContract
            .GetAutoOperationList((int)mode)
            .ReadToEnumerable<GetAutoOperationListOutputDto>()
            .Select(x =>
            {
                x.Variables = AutoOperationVariablesParseHelper.ParseFromXmlString(x.VariablesXml);
                x.Type = mode switch
                {
                    GetAutoOperationListModes.Condition => AutoOperationTypes.Condition,
                    GetAutoOperationListModes.AutoOperation => AutoOperationTypes.AutoOperation,
                };

                return x;
            })
            .ToList()
            .AsReadOnly();

    public IReadOnlyList<GetAutoOperationListOutputDto> GetDescriptionsByFilter(GetAutoOperationListModes mode, QueryFilter filter)
    {
        var descriptions = _autoOperationContract
            .GetAutoOperationList((int)mode)
            .ReadToEnumerable<AutoOperationDescriptionFilterModel>()
            .Select(x =>
            {
                // This Select is deferred, so one GetOperDescrTBPList call runs per description
                // only when descriptions is enumerated, which happens once in whichever branch
                // below is taken.
                x.TypicalProcesses = _autoOperationContract.GetOperDescrTBPList(x.Id).ReadToEnumerable<GetOperDescrTBPListOutputDto>().ToList();

                return x;
            });
        // A null filter skips expression building and returns every description mapped with the
        // mode.
        if (filter is null)
            return descriptions.Select(x => x.Map(mode)).ToList();

        // AsQueryable over an in-memory sequence makes Where run the built expression against the
        // loaded models, so filtering happens only after all rows and their typical processes have
        // been fetched.
        var expression = _filterExpressionBuilder.BuildExpression<AutoOperationDescriptionFilterModel>(filter);
        var filteredResults = descriptions
           .AsQueryable()
           .Where(expression)
           .Select(x => x.Map(mode))
           .ToList();

        return filteredResults;
    }

    public Result<GetAutoOperationListOutputDto> GetDescriptionById(int id)
    {
        // GetAll fetches both lists, so ToDictionary throws ArgumentException if an Id appears
        // twice across auto-operations and conditions. Variables are parsed only for the item that
        // is found.
        var items = GetAll().ToDictionary(x => x.Id);
        if (!items.Keys.Contains(id))
        {
            return Result.Failure<GetAutoOperationListOutputDto>($"Описания автоматической операции с идентификатором \"{id}\" не найдено");
        }

        var item = items[id];
        item.Variables = AutoOperationVariablesParseHelper.ParseFromXmlString(item.VariablesXml);
        return Result.Success(item);
    }

    public Result<GetAutoOperationListOutputDto> GetDescriptionByNameAndType(string name, AutoOperationTypes operationType)
    {
        //поиск по типу, поскольку в БД для типа Условный переход уникальное наименование (т.е. отрицательное значение для автооперации не заберём)
        if (string.IsNullOrWhiteSpace(name))
        {
            return Result.Failure<GetAutoOperationListOutputDto>($"Имя описания автооперации (условного перехода) не может быть пустым");
        }

        // GetAll passes 1 for auto-operations and 0 for conditions, so this cast relies on
        // AutoOperationTypes using the same numbers. Names are keyed case-insensitively, so "Pump"
        // and "PUMP" in one list collide and ToDictionary throws.
        var items = _autoOperationContract.GetAutoOperationList((int)operationType).ReadToEnumerable<GetAutoOperationListOutputDto>()
            .ToDictionary(x => x.Name, StringComparer.InvariantCultureIgnoreCase);
        if (!items.Keys.Contains(name))
        {
            return Result.Failure<GetAutoOperationListOutputDto>($"Описание автооперации (условного перехода) с названием \"{name}\" не найдено");
        }

        var item = items[name];
        item.Variables = AutoOperationVariablesParseHelper.ParseFromXmlString(item.VariablesXml);
        // Type is set from the argument, matching the list that was queried.
        item.Type = operationType;
        return Result.Success(item);
    }

    /// <summary>
    /// Возвращает все элементы автооперации и условия (для обратной совместимости, сохранено с прошлой версии WebApi)
    /// </summary>
    private IEnumerable<GetAutoOperationListOutputDto> GetAll()
    {
        // Both queries are deferred, so nothing is fetched until the concatenated sequence is
        // enumerated, and Type is assigned at that point. Auto-operations come before conditions
        // in the result.
        var autoOperations = _autoOperationContract.GetAutoOperationList(1).ReadToEnumerable<GetAutoOperationListOutputDto>().Select(x =>
        {
            x.Type = AutoOperationTypes.AutoOperation;
            return x;
        });
        var conditions = _autoOperationContract.GetAutoOperationList(0).ReadToEnumerable<GetAutoOperationListOutputDto>().Select(x =>
        {
            x.Type = AutoOperationTypes.Condition;
            return x;
        });
        return autoOperations.Concat(conditions);
    }
}
