/*
 * An AutoMapper value resolver over untyped source, destination and member that returns null for
 * every input.
 */
using AutoMapper;
using AutoMapperPOC.Tests.Objects;
using AutoMapperPOC.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;

namespace AutoMapperPOC.Tests.Tests
{
    class CustomResolverCSV : IValueResolver<Object, Object, object>
    {
        public object Resolve(Object source, Object objDest, object destMember, ResolutionContext context)
        {
            return null;
        }
    }

}
