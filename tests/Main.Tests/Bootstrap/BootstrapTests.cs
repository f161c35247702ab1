using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using Xunit;

namespace Main.Tests.Bootstrap
{
    /// <summary>
    /// The desktop program's composition root. Bootstrap.BootstrapInitialize cannot run here: compiling it loads the
    /// view models it registers, whose fields hold WPF values (a Visibility, a Brush), and WPF does not run on Linux.
    /// What it registers is therefore read from the built program, and set against what the program resolves.
    /// </summary>
    public class BootstrapTests
    {
        [Fact]
        public void Every_service_the_program_resolves_through_the_locator_is_registered_by_the_composition_root()
        {
            var registered = GenericArgumentsOfCalls("Bootstrap", "RegisterType").Select(x => x[0]).ToHashSet();
            var resolved = new[] { "Bootstrap", "ViewModels", "Providers", "SydeNo", "ScageBusinessLibrary", "GardeLia" }
                .SelectMany(x => GenericArgumentsOfCalls(x, "GetInstance")).Select(x => x[0]).Distinct();

            // Only the designer's constructor of the calculation details page asks for this one.
            var designerOnly = new[] { "ViewModels.ViewModel.Shared.Rectangular.IRectangularDesignViewModel" };
            Assert.Empty(resolved.Except(registered).Except(designerOnly));
            Assert.Contains("Providers.Calculation.IScageCalculationProvider", registered);
        }

        /// <summary>
        /// The type arguments of each call to a generic method of that name in an assembly beside the tests.
        /// </summary>
        private static IEnumerable<string[]> GenericArgumentsOfCalls(string assembly, string method)
        {
            using var pe = new PEReader(File.OpenRead(Path.Combine(AppContext.BaseDirectory, assembly + ".dll")));
            var metadata = pe.GetMetadataReader();
            var names = new TypeNames();
            var calls = new List<string[]>();
            for (int row = 1; row <= metadata.GetTableRowCount(TableIndex.MethodSpec); row++)
            {
                var spec = metadata.GetMethodSpecification(MetadataTokens.MethodSpecificationHandle(row));
                var name = spec.Method.Kind == HandleKind.MemberReference
                    ? metadata.GetMemberReference((MemberReferenceHandle)spec.Method).Name
                    : metadata.GetMethodDefinition((MethodDefinitionHandle)spec.Method).Name;
                if (metadata.StringComparer.Equals(name, method))
                {
                    calls.Add(spec.DecodeSignature(names, null).ToArray());
                }
            }
            return calls;
        }

        private class TypeNames : ISignatureTypeProvider<string, object>
        {
            public string GetTypeFromDefinition(MetadataReader reader, TypeDefinitionHandle handle, byte rawTypeKind) =>
                reader.GetString(reader.GetTypeDefinition(handle).Namespace) + "." + reader.GetString(reader.GetTypeDefinition(handle).Name);

            public string GetTypeFromReference(MetadataReader reader, TypeReferenceHandle handle, byte rawTypeKind) =>
                reader.GetString(reader.GetTypeReference(handle).Namespace) + "." + reader.GetString(reader.GetTypeReference(handle).Name);

            public string GetTypeFromSpecification(MetadataReader reader, object context, TypeSpecificationHandle handle, byte rawTypeKind) =>
                reader.GetTypeSpecification(handle).DecodeSignature(this, context);

            public string GetGenericInstantiation(string genericType, ImmutableArray<string> typeArguments) => genericType + "<" + string.Join(",", typeArguments) + ">";
            public string GetPrimitiveType(PrimitiveTypeCode typeCode) => typeCode.ToString();
            public string GetSZArrayType(string elementType) => elementType + "[]";
            public string GetArrayType(string elementType, ArrayShape shape) => elementType + "[*]";
            public string GetByReferenceType(string elementType) => elementType + "&";
            public string GetPointerType(string elementType) => elementType + "*";
            public string GetPinnedType(string elementType) => elementType;
            public string GetModifiedType(string modifier, string unmodifiedType, bool isRequired) => unmodifiedType;
            public string GetFunctionPointerType(MethodSignature<string> signature) => "method";
            public string GetGenericMethodParameter(object context, int index) => "!!" + index;
            public string GetGenericTypeParameter(object context, int index) => "!" + index;
        }
    }
}
