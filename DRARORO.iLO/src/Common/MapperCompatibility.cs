using System;
using AutoMapper;

namespace DRARORO.iLO.Common
{
    /// <summary>
    /// The member options the maps were written with, which AutoMapper no longer has, on top of MapFrom.
    /// </summary>
    internal static class MapperCompatibility
    {
        internal static void ResolveUsing<TSource, TDestination, TMember, TResult>(this IMemberConfigurationExpression<TSource, TDestination, TMember> options, Func<TSource, TResult> resolver)
        {
            options.MapFrom((source, destination) => resolver(source));
        }

        internal static void UseValue<TSource, TDestination, TMember, TValue>(this IMemberConfigurationExpression<TSource, TDestination, TMember> options, TValue value)
        {
            options.MapFrom((source, destination) => value);
        }
    }
}
