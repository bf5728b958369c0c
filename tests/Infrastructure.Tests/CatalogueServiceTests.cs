/*
 * Tests the catalogue service for categories, category groups, field sets, variants and products
 * against a fresh TestBackEnd per test. Small helpers post the common records and return their
 * ids. Most tests post twice with the first id to check that a second post updates the parent and
 * replaces its child rows rather than adding to them.
 */
using CYRAREL.SELNOVIA.Infrastructure.Implementations.Business;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using System.Net;

namespace CYRAREL.SELNOVIA.Infrastructure.Tests
{
    public class CatalogueServiceTests : IDisposable
    {
        private readonly TestBackEnd _backEnd = new TestBackEnd();

        public void Dispose() => _backEnd.Dispose();

        private CatalogueService Service => new CatalogueService(_backEnd.UnitOfWork, _backEnd.Utility);

        private long Category(string name, long parentId = 0, string logo = null) =>
            Service.PostCategory(new CategoryRequest { Name = name, ParentId = parentId, Logo = logo }).Data;

        /// <summary>
        /// Fields get SortOrder 0, -1, -2 and so on, so listing by ascending SortOrder shows them
        /// in reverse of the order given.
        /// </summary>
        private long FieldSet(string name, params string[] fields) =>
            Service.PostFieldSet(new FieldSetRequest { Name = name, Fields = fields.Select((f, i) => new FieldRequest { Name = f, SortOrder = -i }).ToList() }).Data;

        /// <summary>
        /// A nonzero id reposts an existing category field set; each call links exactly one field
        /// set.
        /// </summary>
        private long CategoryFieldSet(long categoryId, long fieldSetId, long id = 0) =>
            Service.PostCategoryFieldSet(new CategoryFieldsetRequest { Id = id, CategoryId = categoryId, Details = new() { new() { FieldsetId = fieldSetId } } }).Data;

        private string Logo(string name)
        {
            // The file's contents are its own name, so its Base64 form is predictable in
            // assertions.
            File.WriteAllText(Path.Combine(_backEnd.Folder, name), name);
            return "/" + name;
        }

        [Fact]
        public void CategoriesAreAddedUpdatedAndListedWithChildren()
        {
            var rootId = Category("Home");
            var childId = Category("Kitchen", rootId);

            // Posting with an existing Id returns that same Id rather than a new one.
            Assert.Equal(childId, Service.PostCategory(new CategoryRequest { Id = childId, Name = "Kitchens", ParentId = rootId }).Data);

            Assert.Equal(2, Service.GetCategories().Data.Count);
            // With a parent id, only the direct children come back.
            Assert.Equal("Kitchens", Service.GetCategories(rootId).Data.Single().Name);
        }

        [Fact]
        public void CategoryGroupsComeWithLogosDepthAndFieldSets()
        {
            var rootId = Category("Home");
            var childId = Category("Kitchen", rootId, Logo("kitchen.png"));
            CategoryFieldSet(childId, FieldSet("Size", "Width"));
            // An empty group with a higher SortOrder proves the listing is ordered, since Rooms
            // must come first.
            Service.PostCategoryGroup(new CategoryGroupRequest { Name = "Later", SortOrder = 2, Details = new List<CategoryGroupDetailResponse>() });
            var details = new[] { childId, rootId }.Select((id, i) => new CategoryGroupDetailResponse { CategoryId = id, SortOrder = i }).ToList();

            Service.PostCategoryGroup(new CategoryGroupRequest { Name = "Rooms", Logo = Logo("rooms.png"), SortOrder = 1, Details = details });

            // The folder is where Logo wrote the files, so the listing reads their bytes from
            // there.
            var group = Service.GetCategoryGroups(_backEnd.Folder).Data[0];
            // RelativeUrl keeps the stored path, while Logo is replaced by the file's bytes in
            // Base64.
            Assert.Equal(("/rooms.png", Convert.ToBase64String("rooms.png"u8.ToArray())), (group.RelativeUrl, group.Logo));
            var kitchen = group.Details[0];
            Assert.Equal(("Kitchen", "/kitchen.png", Convert.ToBase64String("kitchen.png"u8.ToArray())), (kitchen.Category, kitchen.RelativeUrl, kitchen.Logo));
            // The child reports its parent id and CLevel 1, and the root CLevel 0. Details follow
            // their SortOrder (child 0, root 1).
            Assert.Equal(((int)rootId, 1, 0), (kitchen.Parent, kitchen.CLevel, group.Details[1].CLevel));
            Assert.Equal("Width", kitchen.FieldSets.Single().Fields.Single().Name);
        }

        [Fact]
        public void FieldSetsAreSavedWithTheirFieldsAndFoundById()
        {
            var id = FieldSet("Size", "Width", "Height");

            // Field Id 1 is Width, the first one stored. It becomes Depth with SortOrder 0, while
            // Height (SortOrder -1) is kept, so the order is Height then Depth.
            Service.PostFieldSet(new FieldSetRequest { Id = id, Name = "Dimensions", Fields = new() { new() { Id = 1, Name = "Depth" } } });

            Assert.Equal(new[] { "Height", "Depth" }, Service.GetFieldSets(id).Data.Fields.Select(f => f.Name));
            Assert.Equal("Dimensions", Service.GetFieldSets().Data.Single().Name);
            // An unknown field set id answers NotFound.
            Assert.Equal(HttpStatusCode.NotFound, Service.GetFieldSets(id + 1).StatusCode);
        }

        [Fact]
        public void VariantOptionsAreReplacedAndListedWithTheirImages()
        {
            Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "Variants"));
            // Variant images are read from a Variants folder under the application base directory;
            // bytes 1, 2 encode as AQI=.
            File.WriteAllBytes(Path.Combine(AppContext.BaseDirectory, "Variants", "red.png"), new byte[] { 1, 2 });
            var request = new VariantRequest { Name = "Colour", Options = new() { new() { Name = "Old" } } };
            request.Id = Service.PostVariants(request).Data;
            // The repost carries the variant's Id, so the old option must vanish; the blank entry
            // in the comma list is dropped.
            request.Options = new() { new() { Name = "Shades", Options = "red, ,blue", OptionImages = "/Variants/red.png" } };

            Service.PostVariants(request);

            var option = Service.GetVariants().Data.Single().Options.Single();
            Assert.Equal(new[] { "red", "blue" }, option.Options);
            Assert.Equal("AQI=", option.Images.Single().FileBase64);
        }

        [Fact]
        public void CategoryFieldSetsAndVariantsAreReplacedAndListedWithTheCategory()
        {
            var categoryId = Category("Kitchen");
            var colourId = FieldSet("Colour");
            // The inner call links Size; reposting that link with Colour must leave Colour as the
            // only detail.
            CategoryFieldSet(categoryId, colourId, CategoryFieldSet(categoryId, FieldSet("Size")));
            var variant = new CategoryVariantRequest { CategoryId = categoryId, Options = new() { new() { VariantId = 1 } } };
            variant.Id = Service.PostCategoryVariants(variant).Data;
            variant.Options = new() { new() { VariantId = 2 } };

            Service.PostCategoryVariants(variant);

            Assert.Equal(("Kitchen", colourId), Service.GetCategoryFieldSets().Data.Select(s => (s.Category, s.Details.Single().FieldsetId)).Single());
            // By category, the listing yields the linked field sets themselves, named Colour.
            Assert.Equal("Colour", Service.GetCategoryFieldSets(categoryId).Data.Single().Name);
            Assert.Equal(("Kitchen", 2L), Service.GetCategoryVariants().Data.Select(v => (v.Category, v.Options.Single().VariantId)).Single());
        }

        [Fact]
        public void SecondPostOfAProductLeavesOnlyItsNewChildren()
        {
            var product = new ProductRequest
            {
                CategoryId = (int)Category("Kitchen"), Name = "Sink", Tags = "steel, ,deep", SalesPrice = 13.75m,
                MediaInfos = new() { new() { MediaInfo = "old.png" } }, Specifications = new() { new() }, RelatedProducts = new() { new() }
            };
            // The first post stores one image, one specification and one related product, which
            // the second post must remove.
            product.Id = Service.PostProducts(product).Data;
            // SortOrder, not list order, decides how images are listed.
            product.MediaInfos = new() { new() { MediaInfo = "new.png", SortOrder = 2 }, new() { MediaInfo = "first.png", SortOrder = 1 } };
            product.Specifications = new() { new() { FieldValue = "60 cm" } };
            product.RelatedProducts = new() { new() { RelatedProductId = 6 } };

            Service.PostProducts(product);

            var stored = Service.GetProducts().Data.Single();
            Assert.Equal(("Kitchen", 13.75m, "60 cm", 6L), (stored.Category, stored.SalesPrice, stored.Specifications.Single().FieldValue, stored.RelatedProducts.Single().RelatedProductId));
            // Tags are split on commas, with the blank entry dropped.
            Assert.Equal(new[] { "steel", "deep" }, stored.ProductTags);
            Assert.Equal(new[] { "first.png", "new.png" }, stored.MediaInfos.Select(m => m.MediaInfo));
        }
    }
}
