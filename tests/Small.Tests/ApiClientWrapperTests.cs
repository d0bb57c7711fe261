/*
 * Creates, updates, reads and deletes a Metadata entry through ApiClientWrapper; after the delete,
 * reading it throws ApiException.
 */
using System;
using System.Threading.Tasks;
using Noah.Cloud.App.ApiClient;
using Noah.Cloud.App.Public.Model;
using NoahDatabaseCoreCloud;
using Xunit;

public class ApiClientWrapperTests
{
    [Fact]
    public async Task CreatesMetadataAndReadsItBack()
    {
        // A new Guid in the base address makes the address different on every run.
        var wrapper = new ApiClientWrapper("http://localhost/" + Guid.NewGuid());
        Metadata created = await wrapper.CreateMetadataAsync(new CreateMetadataRequest { Context = "Audiogram", Name = "Layout", Value = "2" });
        await wrapper.UpdateMetadataAsync(created.Id, new UpdateMetadataRequest { Value = "3" });
        Metadata read = await wrapper.GetMetadataAsync("Audiogram", "Layout");
        Assert.Equal(created.Id, read.Id);
        Assert.Equal("3", read.Value);
        await wrapper.DeleteMetadataAsync(created.Id);
        await Assert.ThrowsAsync<ApiException>(() => wrapper.GetMetadataAsync("Audiogram", "Layout"));
    }
}
