/*
 * Maps one object into a new instance of another type with AutoMapper, building a fresh single-map
 * configuration on every call.
 */
using AutoMapper;

namespace AutoMapperPOC.Utils
{
    public class AutoMapperUtils
    {
        public static object AutoMapTSourceTDest<TSource, TDest>(object source)
        {
            // A null source throws here, before any mapping.
            System.Diagnostics.Debug.WriteLine("DEBUG::AutoMapping Objects: TSOURCE:[" + typeof(TSource).Name + "] :: TDEST:[" + typeof(TDest).Name + "] :: SOURCEOBJTYPE:[" + source.GetType().Name + "]");

            var config = new MapperConfiguration(cfg => cfg.CreateMap<TSource, TDest>());
            var mapper = new Mapper(config);
            TDest dest = mapper.Map<TDest>(source);

            return dest;
        }


    }
}
