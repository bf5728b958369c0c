/*
 * Stores and reads the catalogue: categories, category groups, field sets with their fields,
 * variants with options, per-category field sets and variants, and products with images,
 * specifications and related products. Writes go through Save, which inserts when Id is 0 and
 * updates otherwise, and through Replace, which deletes a parent's child rows and adds the given
 * ones. Multi-table writes run on the transaction from Begin and end with Commit. Reads run raw
 * SQL through Query and then fill each parent row's children with further queries, one or more per
 * row.
 */
using CYRAREL.SELNOVIA.Infrastructure.Interfaces;
using CYRAREL.SELNOVIA.Infrastructure.Interfaces.Business;
using CYRAREL.SELNOVIA.Infrastructure.Models;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;
using Dapper;
using System.Data;
using System.Net;

namespace CYRAREL.SELNOVIA.Infrastructure.Implementations.Business
{
    public class CatalogueService : ICatalogueService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUtilityFunctions _utility;

        public CatalogueService(IUnitOfWork unitOfWork, IUtilityFunctions utility)
        {
            _unitOfWork = unitOfWork;
            _utility = utility;
        }

        public Response<long> PostCategory(CategoryRequest request)
        {
            var category = new Categories { Id = request.Id, Name = request.Name, ParentId = request.ParentId, Logo = request.Logo, Status = request.Status };
            // A null transaction means the category is saved on its own. The result is the new id
            // on insert, or the request's Id on update.
            return new Response<long> { Data = Save(_unitOfWork.CategoryRepository, category, null) };
        }

        public Response<IList<Categories>> GetCategories() =>
            new Response<IList<Categories>> { Data = _unitOfWork.CategoryRepository.GetAll().ToList() };

        /// <summary>
        /// Returns only direct children of categoryId, not deeper descendants.
        /// </summary>
        public Response<IList<Categories>> GetCategories(long categoryId) =>
            new Response<IList<Categories>> { Data = _unitOfWork.CategoryRepository.GetAll(c => c.ParentId == categoryId).ToList() };

        public Response<long> PostCategoryGroup(CategoryGroupRequest request)
        {
            var transaction = _unitOfWork.Begin();
            var group = new CategoryGroups { Id = request.Id, Name = request.Name, Logo = request.Logo, SortOrder = request.SortOrder, Status = request.Status };
            var id = Save(_unitOfWork.CategoryGroupRepository, group, transaction);
            // Select is deferred and enumerated inside Replace, after Save has set id, so new
            // groups' details carry the freshly returned id.
            var details = request.Details.Select(d => new CategoryGroupDetails { CategoryGroupId = id, CategoryId = d.CategoryId, SortOrder = d.SortOrder });
            Replace(_unitOfWork.CategoryGroupDetailRepository, "CategoryGroupId", id, details, transaction);
            _unitOfWork.Commit();
            return new Response<long> { Data = id };
        }

        public Response<IList<CategoryGroupResponse>> GetCategoryGroups(string webRootPath)
        {
            var groups = Query<CategoryGroupResponse>("SELECT * FROM CategoryGroups ORDER BY SortOrder");
            foreach (var group in groups)
            {
                // The stored path is copied to RelativeUrl before Logo is overwritten with the
                // file's base64 content; reversing the order would lose the path.
                group.RelativeUrl = group.Logo;
                group.Logo = _utility.ReadFile(group.Logo, webRootPath).FileBase64;
                // The aliases map category columns onto the response's Category, RelativeUrl and
                // Parent properties. Each detail then gets its logo read, its depth counted and
                // its field sets loaded.
                group.Details = Query<CategoryGroupDetailResponse>("SELECT d.CategoryId, d.SortOrder, c.Name AS Category, c.Logo AS RelativeUrl, c.ParentId AS Parent "
                    + "FROM CategoryGroupDetails d JOIN Categories c ON c.Id = d.CategoryId WHERE d.CategoryGroupId = @Id ORDER BY d.SortOrder", new { group.Id });
                foreach (var detail in group.Details)
                {
                    detail.Logo = _utility.ReadFile(detail.RelativeUrl, webRootPath).FileBase64;
                    // Counts ancestor rows starting from the detail's parent. For example, if the
                    // parent is category A and A's ParentId matches no row, Depth finds A, counts
                    // 1, then gets null and stops at 1.
                    detail.CLevel = Depth(detail.Parent);
                    detail.FieldSets = GetCategoryFieldSets(detail.CategoryId).Data;
                }
            }
            return new Response<IList<CategoryGroupResponse>> { Data = groups };
        }

        public Response<long> PostFieldSet(FieldSetRequest request)
        {
            // Runs without a transaction. Each field is saved with FieldSetId set to the saved
            // set's id, and existing fields are not deleted first, so a field left out of the
            // request stays in the table.
            var id = Save(_unitOfWork.FieldSetRepository, new FieldSets { Id = request.Id, Name = request.Name, SortOrder = request.SortOrder, Status = request.Status }, null);
            foreach (var field in request.Fields)
            {
                Save(_unitOfWork.FieldRepository, new Fields { Id = field.Id, FieldSetId = id, Name = field.Name, SortOrder = field.SortOrder, Status = field.Status }, null);
            }
            return new Response<long> { Data = id };
        }

        public Response<IList<FieldSetResponse>> GetFieldSets() =>
            new Response<IList<FieldSetResponse>> { Data = FieldSets("SELECT * FROM FieldSets ORDER BY SortOrder", null) };

        public Response<FieldSetResponse> GetFieldSets(long fieldSetId)
        {
            var fieldSet = FieldSets("SELECT * FROM FieldSets WHERE Id = @fieldSetId", new { fieldSetId }).FirstOrDefault();
            // NotFound is returned only when the query yields no row with that id.
            return fieldSet == null ? new Response<FieldSetResponse> { StatusCode = HttpStatusCode.NotFound } : new Response<FieldSetResponse> { Data = fieldSet };
        }

        public Response<long> PostVariants(VariantRequest request)
        {
            var transaction = _unitOfWork.Begin();
            var id = Save(_unitOfWork.VariantRepository, new Variants { Id = request.Id, Name = request.Name, SortOrder = request.SortOrder, Status = request.Status }, transaction);
            // Options and OptionImages are stored as given; GetVariants later splits them on
            // commas.
            var options = request.Options.Select(o => new VariantOptions { VariantId = id, Name = o.Name, SortOrder = o.SortOrder, Status = o.Status, Options = o.Options, OptionImages = o.OptionImages });
            Replace(_unitOfWork.VariantOptionsRepository, "VariantId", id, options, transaction);
            _unitOfWork.Commit();
            return new Response<long> { Data = id };
        }

        public Response<IList<VariantResponse>> GetVariants()
        {
            var variants = Query<VariantResponse>("SELECT * FROM Variants ORDER BY SortOrder");
            foreach (var variant in variants)
            {
                // Each option's comma lists are split with Split, and every image path is read
                // through ReadFile. For example, "red, blue,,green" becomes red, blue and green.
                variant.Options = Query<VariantOptions>("SELECT * FROM VariantOptions WHERE VariantId = @Id ORDER BY SortOrder", new { variant.Id })
                    .Select(o => new VariantOptionResponse
                    {
                        Name = o.Name,
                        SortOrder = o.SortOrder,
                        Options = Split(o.Options),
                        OptionImages = Split(o.OptionImages),
                        Images = Split(o.OptionImages).Select(image => _utility.ReadFile(image, "\\")).ToList()
                    }).ToList();
            }
            return new Response<IList<VariantResponse>> { Data = variants };
        }

        public Response<long> PostCategoryFieldSet(CategoryFieldsetRequest request)
        {
            var transaction = _unitOfWork.Begin();
            var fieldSet = new CategoryFieldSets { Id = request.Id, CategoryId = request.CategoryId, Name = request.Name, Status = request.Status };
            var id = Save(_unitOfWork.CategoryFieldSetRepository, fieldSet, transaction);
            var details = request.Details.Select(d => new CategoryFieldSetDetails { CategoryFieldSetId = id, FieldsetId = d.FieldsetId, SortOrder = d.SortOrder, Status = d.Status });
            Replace(_unitOfWork.CategoryFieldSetDetailRepository, "CategoryFieldSetId", id, details, transaction);
            _unitOfWork.Commit();
            return new Response<long> { Data = id };
        }

        public Response<IList<CategoryFieldSetResponse>> GetCategoryFieldSets()
        {
            var fieldSets = Query<CategoryFieldSetResponse>("SELECT s.*, c.Name AS Category FROM CategoryFieldSets s LEFT JOIN Categories c ON c.Id = s.CategoryId");
            foreach (var fieldSet in fieldSets)
            {
                // Each set's detail rows are loaded separately, ordered by SortOrder.
                fieldSet.Details = Query<CategoryFieldsetDetailRequest>("SELECT * FROM CategoryFieldSetDetails WHERE CategoryFieldSetId = @Id ORDER BY SortOrder", new { fieldSet.Id });
            }
            return new Response<IList<CategoryFieldSetResponse>> { Data = fieldSets };
        }

        public Response<IList<FieldSetResponse>> GetCategoryFieldSets(long categoryId)
        {
            // Joins a category's field sets through their detail rows to FieldSets, in detail
            // order. A field set listed under two of the category's sets therefore appears twice.
            var sql = "SELECT f.* FROM CategoryFieldSets s JOIN CategoryFieldSetDetails d ON d.CategoryFieldSetId = s.Id "
                + "JOIN FieldSets f ON f.Id = d.FieldsetId WHERE s.CategoryId = @categoryId ORDER BY d.SortOrder";
            return new Response<IList<FieldSetResponse>> { Data = FieldSets(sql, new { categoryId }) };
        }

        public Response<long> PostCategoryVariants(CategoryVariantRequest request)
        {
            var transaction = _unitOfWork.Begin();
            var variant = new CategoryVariants { Id = request.Id, CategoryId = request.CategoryId, Name = request.Name, Status = request.Status };
            var id = Save(_unitOfWork.CategoryVariantRepository, variant, transaction);
            var options = request.Options.Select(o => new CategoryVariantOptions { CategoryVariantId = id, VariantId = o.VariantId, SortOrder = o.SortOrder, Status = o.Status });
            Replace(_unitOfWork.CategoryVariantOptionRepository, "CategoryVariantId", id, options, transaction);
            _unitOfWork.Commit();
            return new Response<long> { Data = id };
        }

        public Response<IList<CategoryVariantResponse>> GetCategoryVariants()
        {
            var variants = Query<CategoryVariantResponse>("SELECT v.*, c.Name AS Category FROM CategoryVariants v LEFT JOIN Categories c ON c.Id = v.CategoryId");
            foreach (var variant in variants)
            {
                variant.Options = Query<CategoryVariantOptionRequest>("SELECT * FROM CategoryVariantOptions WHERE CategoryVariantId = @Id ORDER BY SortOrder", new { variant.Id });
            }
            return new Response<IList<CategoryVariantResponse>> { Data = variants };
        }

        public Response<long> PostProducts(ProductRequest request)
        {
            var transaction = _unitOfWork.Begin();
            var product = new Products
            {
                Id = request.Id, CategoryId = request.CategoryId, Name = request.Name, Description = request.Description, Highlights = request.Highlights,
                InsideBox = request.InsideBox, Type = request.Type, Tags = request.Tags, SalesPrice = request.SalesPrice, Cost = request.Cost, Status = request.Status,
                Weight = request.Weight, WeightUOM = request.WeightUOM, Length = request.Length, Width = request.Width, Height = request.Height,
                VolumeUOM = request.VolumeUOM, Warranty = request.Warranty, WarrantyType = request.WarrantyType, WarrantyPeriod = request.WarrantyPeriod,
                WarrantyPolicy = request.WarrantyPolicy
            };
            var id = Save(_unitOfWork.ProductRepository, product, transaction);
            // ForEach requires these request collections to be lists and non-null. Stamping the
            // saved id first ties every child row to this product before Replace inserts them.
            request.MediaInfos.ForEach(m => m.ProductId = id);
            request.Specifications.ForEach(s => s.ProductId = id);
            request.RelatedProducts.ForEach(r => r.ProductId = id);
            // Each child table is cleared for this ProductId and refilled from the request, all on
            // the same transaction.
            Replace(_unitOfWork.ProductImageRepository, "ProductId", id, request.MediaInfos, transaction);
            Replace(_unitOfWork.ProductSpecificationRepository, "ProductId", id, request.Specifications, transaction);
            Replace(_unitOfWork.RelatedProductRepository, "ProductId", id, request.RelatedProducts, transaction);
            _unitOfWork.Commit();
            return new Response<long> { Data = id };
        }

        public Response<IList<ProductResponse>> GetProducts()
        {
            var products = Query<ProductResponse>("SELECT p.*, c.Name AS Category FROM Products p LEFT JOIN Categories c ON c.Id = p.CategoryId");
            foreach (var product in products)
            {
                // Tags is a comma-separated string, split into trimmed, non-empty entries.
                product.ProductTags = Split(product.Tags).ToList();
                product.MediaInfos = Query<ProductImageRequest>("SELECT * FROM ProductImages WHERE ProductId = @Id ORDER BY SortOrder", new { product.Id });
                product.Specifications = Query<ProductSpecificationRequest>("SELECT * FROM ProductSpecifications WHERE ProductId = @Id", new { product.Id });
                product.RelatedProducts = Query<RelatedProductRequest>("SELECT * FROM RelatedProducts WHERE ProductId = @Id ORDER BY SortOrder", new { product.Id });
            }
            return new Response<IList<ProductResponse>> { Data = products };
        }

        private List<T> Query<T>(string sql, object parameters = null) where T : class =>
            _unitOfWork.GetCustomList<T>(new CommandDefinition(sql, parameters)).ToList();

        private List<FieldSetResponse> FieldSets(string sql, object parameters)
        {
            var fieldSets = Query<FieldSetResponse>(sql, parameters);
            foreach (var fieldSet in fieldSets)
            {
                // Fills every returned set with its fields in SortOrder; one query runs per set.
                fieldSet.Fields = Query<FieldResponse>("SELECT * FROM Fields WHERE FieldSetId = @Id ORDER BY SortOrder", new { fieldSet.Id });
            }
            return fieldSets;
        }

        private int Depth(long parentId)
        {
            var depth = 0;
            // The walk ends when Get returns null, so a top-level parent id that matches no row
            // gives a depth of 0.
            for (var parent = _unitOfWork.CategoryRepository.Get(parentId); parent != null; parent = _unitOfWork.CategoryRepository.Get(parent.ParentId))
            {
                depth++;
            }
            return depth;
        }

        private static string[] Split(string text) =>
            (text ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        /// <summary>
        /// Id 0 inserts and returns Add's result as the new id. Any other Id updates and returns
        /// that same Id, whatever Update reports.
        /// </summary>
        private static long Save<T>(IRepository<T> repository, T row, IDbTransaction transaction) where T : BaseModel
        {
            if (row.Id == 0)
            {
                return repository.Add(row, transaction);
            }
            repository.Update(row, transaction);
            return row.Id;
        }

        /// <summary>
        /// The table name is taken from T's type name, so a child model's name must match its
        /// table, and parentColumn must be a column of it. All rows for parentId are deleted and
        /// then each given row is added; an empty sequence leaves the parent with no children.
        /// </summary>
        private static void Replace<T>(IRepository<T> repository, string parentColumn, long parentId, IEnumerable<T> rows, IDbTransaction transaction) where T : class
        {
            repository.Execute(new CommandDefinition($"DELETE FROM {typeof(T).Name} WHERE {parentColumn} = @parentId", new { parentId }, transaction));
            foreach (var row in rows)
            {
                repository.Add(row, transaction);
            }
        }
    }
}
