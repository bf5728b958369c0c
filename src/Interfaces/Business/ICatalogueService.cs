/*
 * Declares the catalogue operations over categories, category groups, field sets, variants, their
 * links to categories, and products. Post methods return a long wrapped in Response. Get methods
 * return a list or a single item, also wrapped in Response.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;
using System.Collections.Generic;

namespace CYRAREL.SELNOVIA.Infrastructure.Interfaces.Business
{
    public interface ICatalogueService
    {

        Response<long> PostCategory(CategoryRequest request);
        Response<IList<Categories>> GetCategories();

        Response<IList<Categories>> GetCategories(long categoryId);

        Response<long> PostCategoryGroup(CategoryGroupRequest request);

        /// <summary>
        /// This is the only getter that takes a path argument: the web root path.
        /// </summary>
        Response<IList<CategoryGroupResponse>> GetCategoryGroups(string webRootPath);


        Response<long> PostFieldSet(FieldSetRequest request);

        Response<IList<FieldSetResponse>> GetFieldSets();

        /// <summary>
        /// Given an id, this overload returns a single FieldSetResponse instead of a list.
        /// </summary>
        Response<FieldSetResponse> GetFieldSets(long fieldSetId);

        Response<long> PostVariants(VariantRequest request);

        Response<IList<VariantResponse>> GetVariants();


        Response<long> PostCategoryFieldSet(CategoryFieldsetRequest request);
        Response<IList<CategoryFieldSetResponse>> GetCategoryFieldSets();

        /// <summary>
        /// Given a category id, this overload returns FieldSetResponse items, not
        /// CategoryFieldSetResponse.
        /// </summary>
        Response<IList<FieldSetResponse>> GetCategoryFieldSets(long categoryId);


        Response<long> PostCategoryVariants(CategoryVariantRequest request);

        Response<IList<CategoryVariantResponse>> GetCategoryVariants();

        Response<long> PostProducts(ProductRequest request);

        Response<IList<ProductResponse>> GetProducts();
    }
}
