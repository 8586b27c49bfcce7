/*
 * Configures the web host. It binds the SelfServiceSettings section once at startup, registers
 * controllers with Web API conventions, and registers SignHelperService per request scope, built
 * from those settings and two loggers taken from the container. The pipeline then redirects to
 * HTTPS, routes requests, applies authorization and maps controllers.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using galvetix.selfservice.Services;
using galvetix.selfservice.Models;
namespace galvetix.selfservice {
    public class Startup {
        public Startup(IConfiguration configuration) 
        {
            this.Configuration = configuration;
            // BindNonPublicProperties also binds properties with non-public setters. If the
            // section is missing, Get returns null and Settings stays null.
            this.Settings = configuration.GetSection("SelfServiceSettings").Get<SelfServiceSettings>(c => c.BindNonPublicProperties = true);
        }

        public IConfiguration Configuration { get; }
       
        public SelfServiceSettings Settings { get; }

        public void ConfigureServices(IServiceCollection services) 
        {
            // The Web API conventions let the HttpResponseException thrown in SignController be
            // turned into its HTTP response.
            services.AddControllers().AddWebApiConventions();

            // The factory runs once per scope and reads Settings each time. GetService returns
            // null when a logger type is not registered.
            services.AddScoped<ISignHelperService, SignHelperService>(s => new SignHelperService(
                Settings.RENVIFEN_USERNAME,
                Settings.RENVIFEN_PASSWORD,
                Settings.RENVIFEN_OAUTHTOKEN_ENDPOINT,
                Settings.RENVIFEN_DOCUSIGN_SELFSERVICE_ENDPOINT,
                Settings.DOCUSIGN_AUTHTOKEN,
                Settings.DOCUSIGN_ENVIRONMENT_URL,
                Settings.DocusignIntegratorKey,
                Settings.DocusignAPIVersion,
                s.GetService<Microsoft.Extensions.Logging.ILogger<EnvelopeCreatorProject.Models.Signers.OAuthSigner>>(),
                s.GetService<Microsoft.Extensions.Logging.ILogger<EnvelopeCreatorProject.DocusignTokenHandler>>()
            ));

          
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env) 
        {
            if (env.IsDevelopment()) {
                app.UseDeveloperExceptionPage();
            }
            app.UseHttpsRedirection();

            app.UseRouting();

            // UseAuthorization has to sit between UseRouting and UseEndpoints so it can see the
            // matched endpoint.
            app.UseAuthorization();
            
            app.UseEndpoints(endpoints => {
                endpoints.MapControllers();
            });
        }
    }
}
